/*
 * Drives a cartoon face built from sprites: two eyebrows, two scleras, two pupils and a mouth,
 * each a child object whose sprite, local position and tint are set together. SetFace maps a named
 * expression to one call each of SetEyebrow, SetSclera and SetPupil per side plus SetMouth, then
 * copies the stored colors onto the renderers. The setters pick sprites by fixed index into lists
 * filled in the Inspector, and move parts in whole multiples of snapDistance, measured from
 * initialFace or from the parent. The setLeft and setRight flags decide which side's sprites and
 * colors change, so one side can be held while the other is restyled. Start fills in unset colors,
 * turns on both sides and shows a random expression, and Update keeps the mouth transparent while
 * hideMouth is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceManager : MonoBehaviour
{
    #region Enums
    /// <summary>
    /// Eyebrow shapes used by expressions. SetEyebrow turns each into a sprite index: Neutral,
    /// Angry and Sad also depend on the side's EyebrowType, while Angry_Small and Sad_Small do not.
    /// Randomized draws Random.Range(0, 5), which covers all five values, so a value added here is
    /// never drawn unless that bound is raised.
    /// </summary>
    private enum Eyebrow {
		Neutral,
		Angry,
		Angry_Small,
		Sad,
		Sad_Small
	}
	/// <summary>
	/// Per-side eyebrow style set in the Inspector. Thin and Thick select different sprite indices
	/// for the same expression.
	/// </summary>
	public enum EyebrowType {
		Thin,
		Thick
	}
	/// <summary>
	/// Mouth shapes, in the same order as mouthSprites, since SetMouth maps value n to index n
	/// (Neutral 0 through Clenched 9). Randomized draws Random.Range(0, 10), which covers all ten.
	/// </summary>
	private enum Mouth {
		Neutral, 
		Pursed, 
		Small, 
		Smiling, 
		Frowning,
		Sideways,
		Tongue,
		Open,
		Scared,
		Clenched
	}
	/// <summary>
	/// Placement slots shared by all four setters, each of which handles only some of them.
	/// Eyebrows use Top, Middle, Bottom, Covering and High; scleras use Top and Bottom; pupils use
	/// the six corner and side slots; the mouth uses Top, Middle, Bottom and High. A slot a setter
	/// does not handle leaves that part where it was. Randomized casts Random.Range(2, 5) to this
	/// enum, which relies on Top, Middle and Bottom holding the values 2 to 4.
	/// </summary>
	private enum Position {
		Left,
		Right,
		Top,
		Middle,
		Bottom,
		Covering,
		Top_Right,
		Top_Left,
		Middle_Right,
		Middle_Left,
		Bottom_Right,
		Bottom_Left,
		High
	}
	/// <summary>
	/// Pupil size. SetPupil maps Small to pupilSprites[0] and Large to [1], but a PupilType other
	/// than Vertical replaces that choice.
	/// </summary>
	private enum Pupil {
		Small,
		Large
	}
	/// <summary>
	/// Per-side pupil style. Vertical keeps the size-based sprite and honors the slot's column.
	/// Horizontal and Large force pupilSprites[2] and [3] whatever the size, and the left pupil's x
	/// is then set to 0.
	/// </summary>
	public enum PupilType {
		Vertical,
		Horizontal,
		Large
	}
	/// <summary>
	/// How far the eye white is open. Large, Medium and Small vary with ScleraType, while Blinking
	/// and Closed each map to one sprite (9 and 10).
	/// </summary>
	private enum Sclera {
		Large,
		Medium,
		Small,
		Blinking,
		Closed		
	}
	/// <summary>
	/// Per-side sclera style. Within each of the Large, Medium and Small openings, Plain, Large and
	/// Eyelashes take consecutive indices in that order; for example Medium gives 3, 4 and 5.
	/// </summary>
	public enum ScleraType {
		Plain,
		Eyelashes,
		Large
	}
	/// <summary>
	/// Named expressions accepted by SetFace, where every value has a case. Inserting an entry
	/// before Horny shifts which faces RandomFace can return. Default redirects to defaultFace, and
	/// Randomized builds a face from random parts.
	/// </summary>
	public enum Face {
		Default,
		Neutral,
		Happy,
		Angry,
		Shouting,
		Sad,
		Surprised,
		Afraid,
		Disgust,
		Confused,
		Mischievious,
		Suspicious,
		Hurt,
		Embarrassed,
		Horny,
		Sour,
		Dead,
		LookingLeft,
		LookingRight,
		LookingUp,
		LookingDown,
		Derp,
		Randomized
	}
	#endregion
	
	#region Variable declarations
    /// <summary>
    /// The face that SetFace(Face.Default) redirects to. Leaving it at Default makes that call
    /// return without changing anything, which also keeps the redirect from recursing.
    /// </summary>
    public Face defaultFace;
	/// <summary>
	/// Start overwrites any Inspector value with 14.
	/// </summary>
	public int numFaces;
	/// <summary>
	/// Grid step for every placement, since all offsets are whole multiples of it. For example, an
	/// eyebrow at Top lands two steps below initialFace.y, at y = initialFace.y - 0.031252.
	/// </summary>
	public float snapDistance = 0.015626f;
	/// <summary>
	/// setLeft and setRight decide whether the setters and the color copies in SetFace touch that
	/// side, and Start forces both to true. hideMouth is read every frame by Update and can be set
	/// through HideMouth.
	/// </summary>
	public bool setLeft, setRight, hideMouth;

	/// <summary>
	/// Sprite tables read by fixed index. eyebrowSprites needs at least 15 entries (highest index
	/// 14), scleraSprites 11, pupilSprites 4 and mouthSprites 10; otherwise the List indexer throws
	/// ArgumentOutOfRangeException when a setter reaches a missing index.
	/// </summary>
	public List<Sprite> eyebrowSprites, scleraSprites, pupilSprites, mouthSprites;
    /// <summary>
    /// SetFace moves these objects' transforms, but it swaps and tints sprites through the separate
    /// renderer fields below. Each object and its renderer must refer to the same part for sprite
    /// and placement to line up.
    /// </summary>
    public GameObject leftEyebrow, leftSclera, leftPupil, rightEyebrow, rightSclera, rightPupil;
	/// <summary>
	/// Right-eye horizontal positions, in snapDistance steps. SetSclera sets the right sclera's x
	/// to rightScleraOffset * snapDistance. SetPupil uses rightPupilOffset the same way unless the
	/// pupil type is Vertical or facingFront is set. For example, 2 gives x = 0.031252.
	/// </summary>
	public float rightScleraOffset, rightPupilOffset;
	public GameObject mouth;
	
	/// <summary>
	/// Base from which every vertical slot of the eyebrows, scleras and mouth is measured. High on
	/// an eyebrow places it exactly at this y.
	/// </summary>
	Vector3 initialFace;

	/// <summary>
	/// Renderers whose sprite and color the setters and SetFace change. UpdateFace writes all
	/// seven, so each must be assigned before Start runs.
	/// </summary>
	public SpriteRenderer leftEyebrowSprite;
	public SpriteRenderer leftScleraSprite;
	public SpriteRenderer leftPupilSprite;
	public SpriteRenderer rightEyebrowSprite;
	public SpriteRenderer rightScleraSprite;
	public SpriteRenderer rightPupilSprite;
	public SpriteRenderer mouthSprite;

	/// <summary>
	/// Style choices read on every setter call, so a change here takes effect at the next SetFace.
	/// </summary>
	public PupilType leftPupilType;
	public PupilType rightPupilType;
	public ScleraType leftScleraType;
	public ScleraType rightScleraType;
	public EyebrowType leftEyebrowType;
	public EyebrowType rightEyebrowType;

	/// <summary>
	/// Tints that SetFace copies onto the renderers. A color with alpha 0 counts as unset:
	/// UpdateFace replaces it with black for pupils, eyebrows and mouth, and with white for
	/// scleras.
	/// </summary>
	public Color mouthColor;
	public Color leftPupilColor, rightPupilColor;
	public Color leftScleraColor, rightScleraColor;
	public Color leftEyebrowColor, rightEyebrowColor;

	/// <summary>
	/// When true, SetPupil sets the right pupil's x to 0 after every other horizontal adjustment,
	/// cancelling both rightPupilOffset and the fixed Vertical x.
	/// </summary>
	[SerializeField]
    private bool facingFront;
    #endregion
    #region Use functions
    /// <summary>
    /// UpdateFace runs before SetFace, so colors left at alpha 0 are already replaced with defaults
    /// when SetFace copies them onto the renderers. Both side flags are forced on before the first
    /// random face, so it styles both eyes whatever the Inspector held.
    /// </summary>
    void Start() {
		numFaces = 14;
		UpdateFace();
        setLeft = true;
		setRight = true;

		SetFace(RandomFace());
	}
	/// <summary>
	/// Runs each frame, so while hideMouth is set the mouth's alpha is zeroed again after SetFace
	/// assigns a color. Clearing the flag does not restore the alpha; the mouth stays transparent
	/// until a SetFace case next assigns mouthSprite.color.
	/// </summary>
	void Update() {

		// Keeps the current RGB and changes only the alpha.
		if(hideMouth) { mouthSprite.color = new Color(mouthSprite.color.r, mouthSprite.color.g, mouthSprite.color.b, 0); }
	}
	void RandomizedFace() {
	}
#endregion
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so this yields 1 to 14, which is
    /// Neutral through Horny. Default and the later faces are never picked. This range matches
    /// numFaces = 14 set in Start.
    /// </summary>
    public Face RandomFace()
    {
        return (Face)UnityEngine.Random.Range(1, 15);
    }

	/// <summary>
	/// Copies each stored color onto its renderer, then replaces any stored color whose alpha is 0
	/// with a default. Because the copy happens first, a renderer still receives the transparent
	/// value on this call. The default reaches it only at the next assignment, such as the SetFace
	/// call in Start. This writes both sides whatever setLeft and setRight hold.
	/// </summary>
	public void UpdateFace() {
		leftPupilSprite.color = leftPupilColor;
		rightPupilSprite.color = rightPupilColor;
		if (leftPupilColor.a == 0) {
			leftPupilColor = Color.black;
		}
		if (rightPupilColor.a == 0) {
			rightPupilColor = Color.black;
		}
		leftScleraSprite.color = leftScleraColor;
		rightScleraSprite.color = rightScleraColor;
		// Scleras fall back to white; the other parts fall back to black.
		if(leftScleraColor.a == 0) {
			leftScleraColor = Color.white;
		}
		if (rightScleraColor.a == 0) {
			rightScleraColor = Color.white;
		}
		leftEyebrowSprite.color = leftEyebrowColor;
		rightEyebrowSprite.color = rightEyebrowColor;
		if (leftEyebrowColor.a == 0) {
			leftEyebrowColor = Color.black;
		}
		if (rightEyebrowColor.a == 0) {
			rightEyebrowColor = Color.black;
		}
		mouthSprite.color = mouthColor;
		if (mouthColor.a == 0) {
			mouthColor = Color.black;
		}
	}

	/// <summary>
	/// Each case first sets sprites and positions through the four setters, left side before right.
	/// It then tints the mouth and copies the per-side colors, but only for sides whose flag is
	/// set. The setters also skip the sprite change for a side whose flag is off, yet eyebrow,
	/// sclera and mouth positions still move.
	/// </summary>
	public void SetFace(Face face) {
		switch(face) {
			case Face.Default:
				// Stops Default from calling itself when defaultFace is also Default.
				if (defaultFace == Face.Default) {
					return;
				}
				// With defaultFace = Happy, for example, SetFace(Default) behaves exactly like
				// SetFace(Happy).
				SetFace(defaultFace);
				break;
            case Face.Neutral:
                SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
                SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
                SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
                SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
                SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
                SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
                SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				// mouthColor is applied whatever setLeft and setRight hold, since the mouth
				// belongs to neither side.
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
                break;
            case Face.Happy:
                SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Top);
                SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Top);
                SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Medium, Position.Top);
                SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Medium, Position.Top);
                SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
                SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
                SetMouth(mouth.transform, mouthSprite, Mouth.Smiling, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
                break;
            case Face.Angry:
                SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Angry, Position.Middle);
                SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Angry, Position.Middle);
                SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Medium, Position.Top);
                SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Medium, Position.Top);
                SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
                SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
                SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				} 
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
                break;
            case Face.Shouting:
                SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Top);
                SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Top);
                SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
                SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
                SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
                SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
                SetMouth(mouth.transform, mouthSprite, Mouth.Open, Position.Top);
				// Shouting, Surprised, Afraid, Hurt, Derp, Dead and Horny tint the mouth white
				// instead of mouthColor. A white tint leaves the sprite's own pixel colors
				// unchanged.
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
                break;
			case Face.Sad:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Surprised:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Open, Position.Top);
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Afraid:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Scared, Position.Top);
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Disgust:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Medium, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Medium, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Frowning, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Confused:
				// Confused is lopsided: the left brow sits at Bottom, four steps below
				// initialFace.y, and the right at Top, two steps below, so the left is two steps
				// lower.
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Bottom);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Pursed, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Mischievious:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Angry, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Angry, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Smiling, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Suspicious:
				// Covering puts both brows five steps below initialFace.y, the lowest eyebrow
				// slot.
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Covering);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Covering);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Small, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Small, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Pursed, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Hurt:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Medium, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Medium, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Clenched, Position.Top);
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Embarrassed:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad, Position.Top);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Medium, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Medium, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Sideways, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Derp:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Bottom);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Bottom);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				// Derp swaps the usual slots, giving the left pupil Middle_Right and the right
				// pupil Middle_Left. Only the left pupil's x follows its slot, and only when its
				// type is Vertical, because SetPupil recomputes the right pupil's x from
				// rightPupilOffset.
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Right);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Left);
				SetMouth(mouth.transform, mouthSprite, Mouth.Tongue, Position.Top);
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Sour:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Covering);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Top);
				// Sour gives the left eye a Blinking sclera, and the color block below then hides
				// the left pupil with Color.clear and tints the left sclera black.
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Blinking, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Small, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					// These override leftPupilColor and leftScleraColor for this face only; the
					// next face copies the stored fields back.
					leftPupilSprite.color = Color.clear;
					leftScleraSprite.color = Color.black;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.Dead:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				// Dead closes both scleras, and both color blocks below clear the pupils and
				// blacken the scleras.
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Closed, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Closed, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Middle_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Tongue, Position.Top);
				mouthSprite.color = Color.white;
				if (setLeft) {
					leftPupilSprite.color = Color.clear;
					leftScleraSprite.color = Color.black;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = Color.clear;
					rightScleraSprite.color = Color.black;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
			case Face.LookingLeft:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Left);
				// Both pupils take Middle_Left. For a Vertical left pupil this means x = 0, while
				// the right pupil's x still comes from rightPupilOffset or facingFront.
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Left);
				SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				mouthSprite.color = mouthColor;
				break;
			case Face.LookingRight:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Middle_Right);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Middle_Right);
                SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				mouthSprite.color = mouthColor;
				break;
			case Face.LookingUp:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				// LookingUp differs from Neutral only in pupil height: the Top slots put y one
				// step up, at +0.015626.
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Top_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Top_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				mouthSprite.color = mouthColor;
				break;
			case Face.LookingDown:
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Neutral, Position.Middle);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Large, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Large, Position.Top);
				// The Bottom slots put the pupils one step down, at y = -0.015626.
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Large, Position.Bottom_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Large, Position.Bottom_Right);
				SetMouth(mouth.transform, mouthSprite, Mouth.Neutral, Position.Top);
                mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				mouthSprite.color = mouthColor;
				break;
			case Face.Horny:
				// High places the brows at initialFace.y itself, two steps above where Top would
				// put them.
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, Eyebrow.Sad_Small, Position.High);
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, Eyebrow.Sad_Small, Position.High);
				SetSclera(false, leftSclera.transform, leftScleraSprite, Sclera.Small, Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, Sclera.Small, Position.Top);
				// SetPupil has no case for Position.Top, so here the pupils keep whatever position
				// the previous face left.
				SetPupil(false, leftPupil.transform, leftPupilSprite, Pupil.Small, Position.Top);
				SetPupil(true, rightPupil.transform, rightPupilSprite, Pupil.Small, Position.Top);
				SetMouth(mouth.transform, mouthSprite, Mouth.Tongue, Position.Top);
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				// Horny tints the mouth white after the side colors and never uses mouthColor.
				mouthSprite.color = Color.white;
				break;
			case Face.Randomized:
				// Integer bounds exclude the maximum, so each brow draws any of the five shapes
				// and a slot from 2 to 4, which is Top, Middle or Bottom.
				SetEyebrow(false, leftEyebrow.transform, leftEyebrowSprite, (Eyebrow)UnityEngine.Random.Range(0, 5), (Position)UnityEngine.Random.Range(2, 5));
				SetEyebrow(true, rightEyebrow.transform, rightEyebrowSprite, (Eyebrow)UnityEngine.Random.Range(0, 5), (Position)UnityEngine.Random.Range(2, 5));
				// Draws any of the five sclera openings, including Blinking and Closed, for each
				// eye separately.
				SetSclera(false, leftSclera.transform, leftScleraSprite, (Sclera)UnityEngine.Random.Range(0, 5), Position.Top);
				SetSclera(true, rightSclera.transform, rightScleraSprite, (Sclera)UnityEngine.Random.Range(0, 5), Position.Top);
				// Draws 0 or 1, so each pupil is Small or Large on its own.
				SetPupil(false, leftPupil.transform, leftPupilSprite, (Pupil)UnityEngine.Random.Range(0, 2), Position.Middle_Left);
				SetPupil(true, rightPupil.transform, rightPupilSprite, (Pupil)UnityEngine.Random.Range(0, 2), Position.Middle_Right);
				// Draws any of the ten mouths. The tint is mouthColor, even for shapes that other
				// faces tint white.
				SetMouth(mouth.transform, mouthSprite, (Mouth)UnityEngine.Random.Range(0, 10), Position.Top);
				mouthSprite.color = mouthColor;
				if (setLeft) {
					leftPupilSprite.color = leftPupilColor;
					leftScleraSprite.color = leftScleraColor;
					leftEyebrowSprite.color = leftEyebrowColor;
				}
				if (setRight) {
					rightPupilSprite.color = rightPupilColor;
					rightScleraSprite.color = rightScleraColor;
					rightEyebrowSprite.color = rightEyebrowColor;
				}
				break;
		}
	}

	/// <summary>
	/// Picks the eyebrow sprite for the requested shape and the side's EyebrowType, but only when
	/// that side's flag is set; the vertical move below runs either way. isRightEye only chooses
	/// which flag and which type apply, because the transform and renderer are passed in.
	/// </summary>
	void SetEyebrow(bool isRightEye, Transform transform, SpriteRenderer eyebrowSprite, Eyebrow eyebrow, Position vertical)
	{
		if (isRightEye && setRight) {
			switch (eyebrow) {
				case Eyebrow.Neutral:
					switch (rightEyebrowType) {
						case EyebrowType.Thin:
							// Thin and Thick use paired indices: Neutral 0 and 2, Angry 10 and 8,
							// Sad 14 and 12.
							eyebrowSprite.sprite = eyebrowSprites[0];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[2];
							break;
					}
					break;
				case Eyebrow.Angry:
					switch (rightEyebrowType) {
						case EyebrowType.Thin:
							eyebrowSprite.sprite = eyebrowSprites[10];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[8];
							break;
					}
					break;
				case Eyebrow.Angry_Small:
					// Angry_Small ignores EyebrowType and always uses index 10, the Thin Angry
					// sprite; Sad_Small likewise always uses 14.
					eyebrowSprite.sprite = eyebrowSprites[10];
					break;
				case Eyebrow.Sad:
					switch (rightEyebrowType) {
						case EyebrowType.Thin:
							eyebrowSprite.sprite = eyebrowSprites[14];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[12];
							break;
					}
					break;
				case Eyebrow.Sad_Small:
					eyebrowSprite.sprite = eyebrowSprites[14];
					break;
			}
		}
		if (!isRightEye && setLeft) {
			switch (eyebrow) {
				case Eyebrow.Neutral:
					switch (leftEyebrowType) {
						case EyebrowType.Thin:
							eyebrowSprite.sprite = eyebrowSprites[0];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[2];
							break;
					}
					break;
				case Eyebrow.Angry:
					switch (leftEyebrowType) {
						case EyebrowType.Thin:
							eyebrowSprite.sprite = eyebrowSprites[10];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[8];
							break;
					}
					break;
				case Eyebrow.Angry_Small:
					eyebrowSprite.sprite = eyebrowSprites[10];
					break;
				case Eyebrow.Sad:
					switch (leftEyebrowType) {
						case EyebrowType.Thin:
							eyebrowSprite.sprite = eyebrowSprites[14];
							break;
						case EyebrowType.Thick:
							eyebrowSprite.sprite = eyebrowSprites[12];
							break;
					}
					break;
				case Eyebrow.Sad_Small:
					eyebrowSprite.sprite = eyebrowSprites[14];
					break;
			}
		}
		// Only y changes; x and z are kept. Top, Middle, Bottom and Covering are 2 to 5 steps
		// below initialFace.y, so Middle, for example, gives initialFace.y - 0.046878. Any other
		// slot leaves the brow where it is.
		switch (vertical) {
			case Position.Top:
				transform.localPosition = new Vector3(transform.localPosition.x, (-2 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Middle:
				transform.localPosition = new Vector3(transform.localPosition.x, (-3 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Bottom:
				transform.localPosition = new Vector3(transform.localPosition.x, (-4 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Covering:
				transform.localPosition = new Vector3(transform.localPosition.x, (-5 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.High:
				// High is zero steps from the base.
				transform.localPosition = new Vector3(transform.localPosition.x, initialFace.y, transform.localPosition.z);
				break;
		}
	}
	
	/// <summary>
	/// Chooses the sclera sprite from the opening and the side's ScleraType when the side's flag
	/// allows it. It then sets the height, and for the right eye sets x from rightScleraOffset. The
	/// height and x steps run even when the flag is off.
	/// </summary>
	void SetSclera(bool isRightEye, Transform transform, SpriteRenderer scleraSprite, Sclera sclera, Position vertical)
	{
		if (isRightEye && setRight) {
			switch (sclera) {
				case Sclera.Large:
					switch (rightScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[0];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[2];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[1];
							break;
					}
					break;
				case Sclera.Medium:
					switch (rightScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[3];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[5];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[4];
							break;
					}
					break;
				case Sclera.Small:
					switch (rightScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[6];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[8];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[7];
							break;
					}
					break;
				case Sclera.Blinking:
					// Blinking and Closed ignore ScleraType.
					scleraSprite.sprite = scleraSprites[9];
					break;
				case Sclera.Closed:
					scleraSprite.sprite = scleraSprites[10];
					break;
			}
		}
		if (!isRightEye && setLeft) {
			switch (sclera) {
				case Sclera.Large:
					switch (leftScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[0];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[2];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[1];
							break;
					}
					break;
				case Sclera.Medium:
					switch (leftScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[3];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[5];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[4];
							break;
					}
					break;
				case Sclera.Small:
					switch (leftScleraType) {
						case ScleraType.Plain:
							scleraSprite.sprite = scleraSprites[6];
							break;
						case ScleraType.Eyelashes:
							scleraSprite.sprite = scleraSprites[8];
							break;
						case ScleraType.Large:
							scleraSprite.sprite = scleraSprites[7];
							break;
					}
					break;
				case Sclera.Blinking:
					scleraSprite.sprite = scleraSprites[9];
					break;
				case Sclera.Closed:
					scleraSprite.sprite = scleraSprites[10];
					break;
			}
		}
		// Top is two steps below initialFace.y and Bottom three. Every SetFace call passes Top.
		switch (vertical) {
			case Position.Top:
				transform.localPosition = new Vector3(transform.localPosition.x, (-2 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Bottom:
				transform.localPosition = new Vector3(transform.localPosition.x, (-3 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
		}
		// Only the right sclera is moved sideways; the left keeps whatever x it had.
		if (isRightEye) {
			transform.localPosition = new Vector3(rightScleraOffset * snapDistance, transform.localPosition.y, transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Unlike the other setters, the whole body, position included, is skipped when the side's flag
	/// is off. The sprite comes from the size and then the type. Positions are set directly in
	/// parent space, with no initialFace base.
	/// </summary>
	void SetPupil(bool isRightEye, Transform transform, SpriteRenderer pupilSprite, Pupil pupil, Position position)
	{
		if (isRightEye && setRight) {
			switch (pupil) {
				case Pupil.Small:
					pupilSprite.sprite = pupilSprites[0];
					break;
				case Pupil.Large:
					pupilSprite.sprite = pupilSprites[1];
					break;
			}
			// Types other than Vertical replace the size-based sprite: Horizontal uses 2 and Large
			// uses 3. A Large-type pupil therefore looks the same for Pupil.Small and Pupil.Large.
			switch (rightPupilType) {
				case PupilType.Horizontal:
					pupilSprite.sprite = pupilSprites[2];
					break;
				case PupilType.Large:
					pupilSprite.sprite = pupilSprites[3];
					break;
			}

			// Each slot sets both x and y: the left column gives x = 0 and the right column x =
			// -snapDistance; the top row gives y = +snapDistance, the middle 0 and the bottom
			// -snapDistance. Slots outside these six, such as Top, leave the pupil in place. z is
			// always kept.
			switch (position) {
				case Position.Top_Left:
					transform.localPosition = new Vector3(0 * snapDistance, 1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Middle_Left:
					transform.localPosition = new Vector3(0 * snapDistance, 0 * snapDistance, transform.localPosition.z);
					break;
				case Position.Bottom_Left:
					transform.localPosition = new Vector3(0 * snapDistance, -1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Top_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, 1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Middle_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, 0 * snapDistance, transform.localPosition.z);
					break;
				case Position.Bottom_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, -1 * snapDistance, transform.localPosition.z);
					break;
			}
			// Pupils that are not Vertical are centred horizontally, dropping the column the slot
			// gave.
			if (rightPupilType != PupilType.Vertical) {
				transform.localPosition = new Vector3(0 * snapDistance, transform.localPosition.y, transform.localPosition.z);
			}
			// isRightEye is already true in this branch, so x is always recomputed here and the
			// slot's column has no lasting effect on the right pupil. Example: Vertical type,
			// rightPupilOffset 2 and Middle_Right set x to -0.015626, then 0.031252, then 3 *
			// 0.015626 = 0.046878; with facingFront it ends at 0.
			if (isRightEye) {
				transform.localPosition = new Vector3(rightPupilOffset * snapDistance, transform.localPosition.y, transform.localPosition.z);
				if (rightPupilType == PupilType.Vertical) {
					transform.localPosition = new Vector3(3 * snapDistance, transform.localPosition.y, transform.localPosition.z);
				}
				if (facingFront) {
					transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
				}
			}
		}
		if (!isRightEye && setLeft) {
			switch (pupil) {
				case Pupil.Small:
					pupilSprite.sprite = pupilSprites[0];
					break;
				case Pupil.Large:
					pupilSprite.sprite = pupilSprites[1];
					break;
			}
			switch (leftPupilType) {
				case PupilType.Horizontal:
					pupilSprite.sprite = pupilSprites[2];
					break;
				case PupilType.Large:
					pupilSprite.sprite = pupilSprites[3];
					break;
			}

			switch (position) {
				case Position.Top_Left:
					transform.localPosition = new Vector3(0 * snapDistance, 1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Middle_Left:
					transform.localPosition = new Vector3(0 * snapDistance, 0 * snapDistance, transform.localPosition.z);
					break;
				case Position.Bottom_Left:
					transform.localPosition = new Vector3(0 * snapDistance, -1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Top_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, 1 * snapDistance, transform.localPosition.z);
					break;
				case Position.Middle_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, 0 * snapDistance, transform.localPosition.z);
					break;
				case Position.Bottom_Right:
					transform.localPosition = new Vector3(-1 * snapDistance, -1 * snapDistance, transform.localPosition.z);
					break;
			}
			if (leftPupilType != PupilType.Vertical) {
				transform.localPosition = new Vector3(0 * snapDistance, transform.localPosition.y, transform.localPosition.z);
			}
			if (isRightEye) {
				transform.localPosition = new Vector3(rightPupilOffset * snapDistance, transform.localPosition.y, transform.localPosition.z);
				if (facingFront) {
					transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// Not gated by setLeft or setRight. The sprite index equals the Mouth value, and the position
	/// switch moves only y.
	/// </summary>
	void SetMouth(Transform transform, SpriteRenderer mouthSprite, Mouth mouth, Position position) {
		switch (mouth) {
			case Mouth.Neutral:
				mouthSprite.sprite = mouthSprites[0];
				break;
			case Mouth.Pursed:
				mouthSprite.sprite = mouthSprites[1];
				break;
			case Mouth.Small:
				mouthSprite.sprite = mouthSprites[2];
				break;
			case Mouth.Smiling:
				mouthSprite.sprite = mouthSprites[3];
				break;
			case Mouth.Frowning:
				mouthSprite.sprite = mouthSprites[4];
				break;
			case Mouth.Sideways:
				mouthSprite.sprite = mouthSprites[5];
				break;
			case Mouth.Tongue:
				mouthSprite.sprite = mouthSprites[6];
				break;
			case Mouth.Open:
				mouthSprite.sprite = mouthSprites[7];
				break;
			case Mouth.Scared:
				mouthSprite.sprite = mouthSprites[8];
				break;
			case Mouth.Clenched:
				mouthSprite.sprite = mouthSprites[9];
				break;
		}
		// Top, Middle and Bottom are 2, 3 and 4 steps below initialFace.y. High is one step below,
		// unlike the eyebrow High, which sits at initialFace.y.
		switch (position) {
			case Position.Top:
				transform.localPosition = new Vector3(transform.localPosition.x, (-2 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Middle:
				transform.localPosition = new Vector3(transform.localPosition.x, (-3 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.Bottom:
				transform.localPosition = new Vector3(transform.localPosition.x, (-4 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
			case Position.High:
				transform.localPosition = new Vector3(transform.localPosition.x, (-1 * snapDistance) + initialFace.y, transform.localPosition.z);
				break;
		}
	}

	/// <summary>
	/// Only records the flag; Update applies the transparency each frame. Passing false leaves the
	/// alpha at 0 until SetFace next tints the mouth.
	/// </summary>
	public void HideMouth(bool hide) {
		hideMouth = hide;
	}
}
