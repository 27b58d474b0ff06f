/*
 * Builds a random look for a character once, at Start. It rolls HSV colours, tints the skin mesh,
 * and instantiates one random nose and one random hairstyle as children. It then writes colours
 * and mirrored left and right pupil, sclera and eyebrow types into the FaceManager, calling
 * UpdateFace only after every field is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterVisuals : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer skin;

    [SerializeField]
    private FaceManager faceManager;

    [SerializeField]
    private List<GameObject> noses;

    [SerializeField]
    private List<GameObject> hairstyles;


    [SerializeField]
    private float noseShadeValue;



    /// <summary>
    /// These colours are used only during generation; eyebrows reuse hairColor, and the sclera is
    /// always white.
    /// </summary>
    private Color skinColor;
    private Color hairColor;
    private Color eyeColor;
    private Color scleraColor;
    private Color mouthColor;

    private GameObject nose;
    private GameObject hair;
    // Start is called before the first frame update
    void Start()
    {
        GenerateCharacter();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void GenerateCharacter()
    {
        //set skin
        skinColor = Random.ColorHSV();
        hairColor = Random.ColorHSV();
        eyeColor = Random.ColorHSV();
        scleraColor = Color.white;
        mouthColor = Random.ColorHSV();

        // Reading .material gives this renderer its own material instance, so the tint does not
        // spread to other characters that share the asset.
        skin.material.color = skinColor;

        //set noses
        nose = Instantiate(noses[Random.Range(0, noses.Count)], transform);
        // The nose is shaded by subtracting noseShadeValue from red, green and blue while keeping
        // alpha; for example, skin (0.8, 0.6, 0.5) with 0.1 becomes (0.7, 0.5, 0.4).
        nose.GetComponentInChildren<MeshRenderer>().material.color = skinColor - new Color(noseShadeValue, noseShadeValue, noseShadeValue, 0);

        //set hair
        hair = Instantiate(hairstyles[Random.Range(0, hairstyles.Count)], transform);
        hair.GetComponentInChildren<MeshRenderer>().material.color = hairColor;
        // The lift is added to the prefab's own local offset, raising the hair 0.2 in y and z
        // relative to this object.
        hair.transform.localPosition = new Vector3(hair.transform.localPosition.x, hair.transform.localPosition.y + 0.2f, hair.transform.localPosition.z + 0.2f);

        //set eyes
        faceManager.leftPupilColor = eyeColor;
        faceManager.rightPupilColor = eyeColor;
        faceManager.mouthColor = mouthColor;

        // Random.Range(0, 3) yields 0, 1 or 2, so each case is equally likely, and both eyes
        // always get the same type, keeping the face symmetric.
        switch (Random.Range(0, 3))
        {
            case 0:
                faceManager.leftPupilType = FaceManager.PupilType.Vertical;
                faceManager.rightPupilType = FaceManager.PupilType.Vertical;
                break;
            case 1:
                faceManager.leftPupilType = FaceManager.PupilType.Horizontal;
                faceManager.rightPupilType = FaceManager.PupilType.Horizontal;
                break;
            case 2:
                faceManager.leftPupilType = FaceManager.PupilType.Large;
                faceManager.rightPupilType = FaceManager.PupilType.Large;
                break;
        }

        faceManager.leftScleraColor = scleraColor;
        faceManager.rightScleraColor = scleraColor;

        switch (Random.Range(0, 3))
        {
            case 0:
                faceManager.leftScleraType = FaceManager.ScleraType.Plain;
                faceManager.rightScleraType = FaceManager.ScleraType.Plain;
                break;
            case 1:
                faceManager.leftScleraType = FaceManager.ScleraType.Eyelashes;
                faceManager.rightScleraType = FaceManager.ScleraType.Eyelashes;
                break;
            case 2:
                faceManager.leftScleraType = FaceManager.ScleraType.Large;
                faceManager.rightScleraType = FaceManager.ScleraType.Large;
                break;
        }

        
        faceManager.leftEyebrowColor = hairColor;
        faceManager.rightEyebrowColor = hairColor;
        
        // Range(0, 2) yields only 0 or 1, giving an even split between thick and thin brows.
        switch (Random.Range(0, 2))
        {
            case 0:
                faceManager.leftEyebrowType = FaceManager.EyebrowType.Thick;
                faceManager.rightEyebrowType = FaceManager.EyebrowType.Thick;
                break;
            case 1:
                faceManager.leftEyebrowType = FaceManager.EyebrowType.Thin;
                faceManager.rightEyebrowType = FaceManager.EyebrowType.Thin;
                break;
        }

        faceManager.UpdateFace();
    }
}
