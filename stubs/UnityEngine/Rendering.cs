// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
// Nothing is drawn: renderers only hold what would be drawn.
namespace UnityEngine
{
    // A blank placeholder for a picture, known by its name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    // An orthographic camera looking along +z.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth;
        public int pixelHeight;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 offset = new Vector3((pos.x - pixelWidth / 2f) * unit, (pos.y - pixelHeight / 2f) * unit, 0);
            return new Ray(transform.position + offset, new Vector3(0, 0, 1));
        }
    }
}
