/*
 * Unity component that draws a sprite face from separate eyebrow, sclera, pupil and mouth
 * renderers, one of each per eye plus one mouth. UpdateFace picks a sprite for each part by
 * casting a private enum value to an index into the matching sprite list. It then tints each
 * renderer with its own color field. RandomFace draws a Face value from the count in numFaces.
 * HideMouth switches the mouth object on or off.
 */
using System;
using UnityEngine;

public class FaceManager : MonoBehaviour
{
    /// <summary>
    /// Each value is the one before plus one, so Neutral through Sad_Small are 0 to 4. They are
    /// used as indexes into eyebrowSprites, so that list must be in the same order.
    /// </summary>
    enum Eyebrow : int
    {
        Neutral = 0,
        Angry = Neutral + 1,
        Angry_Small = Angry + 1,
        Sad = Angry_Small + 1,
        Sad_Small = Sad + 1,
    }

    enum Pupil : int
    {
        Small = 0,
        Large = 1,
    }

    /// <summary>
    /// These values index scleraSprites, so the list order must follow this enum.
    /// </summary>
    enum Sclera : int
    {
        Large = 0,
        Medium = 1,
        Small = 2,
        Blinking = 3,
        Closed = 4,
    }

    /// <summary>
    /// These values index mouthSprites in this order, from Neutral at 0 to Clenched at 9.
    /// </summary>
    enum Mouth : int
    {
        Neutral = 0,
        Pursed = 1,
        Small = 2,
        Smiling = 3,
        Frowning = 4,
        Sideways = 5,
        Tongue = 6,
        Open = 7,
        Scared = 8,
        Clenched = 9,
    }

    enum Position : int
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Middle = 3,
        Bottom = 4,
        Covering = 5,
        Top_Right = 6,
        Top_Left = 7,
        Middle_Right = 8,
        Middle_Left = 9,
        Bottom_Right = 10,
        Bottom_Left = 11,
        High = 12,
    }

    /// <summary>
    /// numFaces is the count of these members, 23, so RandomFace can return any of them, including
    /// Default and Randomized.
    /// </summary>
    public enum Face : int
    {
        Default = 0,
        Neutral = 1,
        Happy = 2,
        Angry = 3,
        Shouting = 4,
        Sad = 5,
        Surprised = 6,
        Afraid = 7,
        Disgust = 8,
        Confused = 9,
        Mischievious = 10,
        Suspicious = 11,
        Hurt = 12,
        Embarrassed = 13,
        Horny = 14,
        Sour = 15,
        Dead = 16,
        LookingLeft = 17,
        LookingRight = 18,
        LookingUp = 19,
        LookingDown = 20,
        Derp = 21,
        Randomized = 22,
    }

    public enum PupilType : int
    {
        Vertical = 0,
        Horizontal = 1,
        Large = 2,
    }

    public enum ScleraType : int
    {
        Plain = 0,
        Eyelashes = 1,
        Large = 2,
    }

    public enum EyebrowType : int
    {
        Thin = 0,
        Thick = 1,
    }

    [Header("Debug")]
    public float snapDistance = 0.25f;
    public Face defaultFace;

    [Header("Data")]
    public int numFaces = Enum.GetValues(typeof(Face)).Length;

    public bool setLeft = false;
    public bool setRight = false;
    public bool hideMouth = false;

    /// <summary>
    /// Each list needs an entry at index 0, or UpdateFace throws ArgumentOutOfRangeException.
    /// </summary>
    public System.Collections.Generic.List<Sprite> eyebrowSprites;
    public System.Collections.Generic.List<Sprite> scleraSprites;
    public System.Collections.Generic.List<Sprite> pupilSprites;
    public System.Collections.Generic.List<Sprite> mouthSprites;

    [Header("References")]
    public GameObject leftEyebrow;
    public GameObject leftSclera;
    public GameObject leftPupil;
    public GameObject rightEyebrow;
    public GameObject rightSclera;
    public GameObject rightPupil;
    public float rightScleraOffset;
    public float rightPupilOffset;
    public GameObject mouth;

    [Header("SpriteRenderers")]
    public SpriteRenderer leftEyebrowSprite;
    public SpriteRenderer leftScleraSprite;
    public SpriteRenderer leftPupilSprite;
    public SpriteRenderer rightEyebrowSprite;
    public SpriteRenderer rightScleraSprite;
    public SpriteRenderer rightPupilSprite;

    public SpriteRenderer mouthSprite;

    [Header("Variations")]
    public PupilType leftPupilType = PupilType.Vertical;
    public PupilType rightPupilType = PupilType.Vertical;
    public ScleraType leftScleraType = ScleraType.Plain;
    public ScleraType rightScleraType = ScleraType.Plain;
    public EyebrowType leftEyebrowType = EyebrowType.Thin;
    public EyebrowType rightEyebrowType = EyebrowType.Thin;

    [Header("Colors")]
    public Color mouthColor = Color.white;
    public Color leftPupilColor = Color.white;
    public Color rightPupilColor = Color.white;
    public Color leftScleraColor = Color.white;
    public Color rightScleraColor = Color.white;
    public Color leftEyebrowColor = Color.white;
    public Color rightEyebrowColor = Color.white;

    public Face RandomFace()
    {
        // The integer Random.Range leaves out its maximum. With numFaces at 23 it returns 0 to 22,
        // which covers Default through Randomized.
        return (Face)((int)UnityEngine.Random.Range(0, this.numFaces));
    }

    public void UpdateFace()
    {
        // Every part is reset to index 0 of its list. Every renderer field must be assigned, or
        // this throws NullReferenceException.
        this.leftEyebrowSprite.sprite = this.eyebrowSprites[(int)Eyebrow.Neutral];
        this.rightEyebrowSprite.sprite = this.eyebrowSprites[(int)Eyebrow.Neutral];

        this.leftScleraSprite.sprite = this.scleraSprites[(int)Sclera.Large];
        this.rightScleraSprite.sprite = this.scleraSprites[(int)Sclera.Large];

        this.leftPupilSprite.sprite = this.pupilSprites[(int)Pupil.Small];
        this.rightPupilSprite.sprite = this.pupilSprites[(int)Pupil.Small];

        this.mouthSprite.sprite = this.mouthSprites[(int)Mouth.Neutral];

        // A renderer's color multiplies its sprite, so white keeps the sprite's own colors. Colors
        // are set again on every call, so changes to the color fields show up on the next
        // UpdateFace.
        this.mouthSprite.color = this.mouthColor;
        this.leftEyebrowSprite.color = this.leftEyebrowColor;
        this.rightEyebrowSprite.color = this.rightEyebrowColor;
        this.leftScleraSprite.color = this.leftScleraColor;
        this.rightScleraSprite.color = this.rightScleraColor;
        this.leftPupilSprite.color = this.leftPupilColor;
        this.rightPupilSprite.color = this.rightPupilColor;
    }

    public void SetFace(Face face)
    {

    }

    public void HideMouth(bool hide)
    {
        // The mouth GameObject is deactivated when hide is true and activated when false. The
        // hideMouth field is not read here.
        this.mouth.gameObject.SetActive(!hide);
    }
}
