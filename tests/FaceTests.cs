/*
 * Checks how a hero's face and look are built from random parts and how SetFace, UpdateFace and
 * HideMouth change its sprites, heights and tints. Each test takes a face from a fresh battle
 * through AHeroFace. The tests compare the seven part sprites by name, using the fixed order that
 * Sprites returns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

public class FaceTests
{
    private static FaceManager AHeroFace()
    {
        return Heroes(Battle())[0].GetComponentInChildren<FaceManager>();
    }

    private static string[] Sprites(FaceManager face)
    {
        var parts = new[] { face.leftEyebrowSprite, face.leftScleraSprite, face.leftPupilSprite, face.rightEyebrowSprite, face.rightScleraSprite, face.rightPupilSprite, face.mouthSprite };
        // A part with no sprite yields null, so Assert.NotNull over this array fails on any empty
        // part.
        return parts.Select(part => part.sprite?.name).ToArray();
    }

    [Fact]
    public void EachCharacterGetsARandomLookThatItsFaceShows()
    {
        var spawner = Battle();
        var heroModels = Get<List<GameObject>>(Heroes(spawner)[0].GetComponent<Character>(), "models");
        var enemyModels = Get<List<GameObject>>(Enemies(spawner)[0].GetComponent<Character>(), "models");
        // Of a hero's three models only the first is active. An enemy has exactly one active
        // model, and it is never the first.
        Assert.Equal(new[] { true, false, false }, heroModels.Select(model => model.activeInHierarchy));
        Assert.False(enemyModels[0].activeInHierarchy);
        Assert.Single(enemyModels, model => model.activeInHierarchy);

        var visuals = heroModels[0].GetComponent<CharacterVisuals>();
        Color skin = Get<Color>(visuals, "skinColor");
        Color hair = Get<Color>(visuals, "hairColor");
        Assert.Equal(skin, heroModels[0].GetComponent<MeshRenderer>().material.color);
        GameObject nose = Get<GameObject>(visuals, "nose");
        Assert.Same(heroModels[0].transform, nose.transform.parent);
        // The nose is the skin colour made darker by 0.2 in each colour channel, with alpha
        // unchanged.
        Assert.Equal(skin - new Color(0.2f, 0.2f, 0.2f, 0), nose.GetComponent<MeshRenderer>().material.color);
        GameObject hairstyle = Get<GameObject>(visuals, "hair");
        Assert.Equal(hair, hairstyle.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(new Vector3(0, 0.2f, 0.2f), hairstyle.transform.localPosition);

        FaceManager face = Get<FaceManager>(visuals, "faceManager");
        Assert.Equal(Get<Color>(visuals, "eyeColor"), face.leftPupilColor);
        Assert.Equal(Get<Color>(visuals, "eyeColor"), face.rightPupilSprite.color);
        Assert.Equal(Get<Color>(visuals, "mouthColor"), face.mouthColor);
        Assert.Equal(Color.white, face.leftScleraSprite.color);
        Assert.Equal(hair, face.leftEyebrowSprite.color);
        Assert.Equal(hair, face.rightEyebrowColor);
        Assert.Equal(face.leftPupilType, face.rightPupilType);
        Assert.Equal(face.leftScleraType, face.rightScleraType);
        // Each pair of left and right part types must match, so a random face is symmetric in
        // type.
        Assert.Equal(face.leftEyebrowType, face.rightEyebrowType);
    }

    [Fact]
    public void SetFacePicksEachPartsSpriteForItsTypeAndSetsItsHeightAndTint()
    {
        FaceManager face = AHeroFace();
        Assert.All(Sprites(face), Assert.NotNull);
        face.leftEyebrowType = FaceManager.EyebrowType.Thick;
        face.rightEyebrowType = FaceManager.EyebrowType.Thin;
        face.leftScleraType = FaceManager.ScleraType.Eyelashes;
        face.rightScleraType = FaceManager.ScleraType.Plain;
        face.leftPupilType = FaceManager.PupilType.Vertical;
        face.rightPupilType = FaceManager.PupilType.Horizontal;
        face.mouthColor = Color.red;
        face.leftPupilColor = Color.blue;
        float step = face.snapDistance;

        face.SetFace(FaceManager.Face.Angry);
        // The sprite depends on both the face and the part type. For Angry, a Thick left eyebrow
        // gives "eyebrow 8" but a Thin right one gives "eyebrow 10".
        Assert.Equal(new[] { "eyebrow 8", "sclera 5", "pupil 0", "eyebrow 10", "sclera 3", "pupil 2", "mouth 0" }, Sprites(face));
        // Part heights are whole multiples of snapDistance, for example -3 steps for the angry
        // left eyebrow.
        Assert.Equal(-3 * step, face.leftEyebrow.transform.localPosition.y);
        Assert.Equal(-2 * step, face.rightSclera.transform.localPosition.y);
        Assert.Equal(-2 * step, face.mouth.transform.localPosition.y);
        Assert.Equal(Color.red, face.mouthSprite.color);
        Assert.Equal(Color.blue, face.leftPupilSprite.color);

        face.SetFace(FaceManager.Face.Sour);
        Assert.Equal(new[] { "eyebrow 2", "sclera 9", "pupil 0", "eyebrow 0", "sclera 0", "pupil 2", "mouth 2" }, Sprites(face));
        Assert.Equal(-5 * step, face.leftEyebrow.transform.localPosition.y);
        // Sour hides the left pupil by tinting it clear and blackens the left sclera.
        Assert.Equal(Color.clear, face.leftPupilSprite.color);
        Assert.Equal(Color.black, face.leftScleraSprite.color);

        face.SetFace(FaceManager.Face.LookingUp);
        Assert.Equal(new Vector3(0, step, 0), face.leftPupil.transform.localPosition);
        Assert.Equal(new Vector3(0, step, 0), face.rightPupil.transform.localPosition);
        // LookingUp raises both pupils by one step and restores the pupil tint that Sour had
        // hidden.
        Assert.Equal(Color.blue, face.leftPupilSprite.color);

        face.SetFace(FaceManager.Face.Shouting);
        Assert.Equal("mouth 7", face.mouthSprite.sprite.name);
        // Shouting tints the mouth white even though mouthColor is red.
        Assert.Equal(Color.white, face.mouthSprite.color);

        foreach (FaceManager.Face each in System.Enum.GetValues<FaceManager.Face>())
        {
            face.SetFace(each);
            Assert.All(Sprites(face), Assert.NotNull);
        }
    }

    [Fact]
    public void SideFlagsDefaultFaceAndRandomFacesDecideWhatSetFaceChanges()
    {
        FaceManager face = AHeroFace();
        face.SetFace(FaceManager.Face.Neutral);
        string[] neutral = Sprites(face);
        Color leftTint = face.leftEyebrowSprite.color;
        face.leftEyebrowColor = Color.red;
        face.rightEyebrowColor = Color.red;
        // With setLeft false, SetFace keeps the three left parts' sprites and their old tint,
        // while the right side takes new sprites and the new colour.
        face.setLeft = false;

        face.SetFace(FaceManager.Face.Sad);
        Assert.Equal(neutral.Take(3), Sprites(face).Take(3));
        Assert.NotEqual(neutral[3], Sprites(face)[3]);
        Assert.Equal(leftTint, face.leftEyebrowSprite.color);
        Assert.Equal(Color.red, face.rightEyebrowSprite.color);
        Assert.Equal(-2 * face.snapDistance, face.leftEyebrow.transform.localPosition.y);

        face.setLeft = true;
        string[] sad = Sprites(face);
        face.defaultFace = FaceManager.Face.Default;
        face.SetFace(FaceManager.Face.Default);
        // When defaultFace is itself Default, SetFace(Default) leaves every sprite as it was. With
        // Happy as the default, the Happy mouth appears.
        Assert.Equal(sad, Sprites(face));
        face.defaultFace = FaceManager.Face.Happy;
        face.SetFace(FaceManager.Face.Default);
        Assert.Equal("mouth 3", face.mouthSprite.sprite.name);

        for (int i = 0; i < 100; i++)
        {
            // RandomFace draws only faces between Neutral and Horny, and Randomized is applied a
            // hundred times without error.
            Assert.InRange(face.RandomFace(), FaceManager.Face.Neutral, FaceManager.Face.Horny);
            face.SetFace(FaceManager.Face.Randomized);
        }
    }

    [Fact]
    public void UpdateFaceTintsAZeroAlphaColourOnceThenReplacesItAndHideMouthClearsTheMouth()
    {
        FaceManager face = AHeroFace();
        face.mouthColor = Color.clear;
        face.leftPupilColor = new Color(1, 0, 0, 0);
        face.rightScleraColor = Color.clear;
        face.leftEyebrowColor = Color.clear;

        // The first UpdateFace tints each sprite with the zero-alpha colour as given. It then
        // replaces that stored colour with a default: black for the mouth, pupil and eyebrow,
        // white for the sclera.
        face.UpdateFace();
        Assert.Equal(Color.clear, face.mouthSprite.color);
        Assert.Equal(new Color(1, 0, 0, 0), face.leftPupilSprite.color);
        Assert.Equal(Color.black, face.mouthColor);
        Assert.Equal(Color.black, face.leftPupilColor);
        Assert.Equal(Color.white, face.rightScleraColor);
        Assert.Equal(Color.black, face.leftEyebrowColor);
        face.UpdateFace();
        // A second call applies the replaced colour.
        Assert.Equal(Color.black, face.mouthSprite.color);

        face.HideMouth(true);
        // HideMouth does not change the tint at once. After the next frame the mouth is fully
        // transparent black.
        Assert.Equal(1, face.mouthSprite.color.a);
        Engine.Frame();
        Assert.Equal(new Color(0, 0, 0, 0), face.mouthSprite.color);
    }
}
