/*
 * Holds the scene references that level scripts use — player, player and scene cameras, UI, banner
 * and fade image — together with static tables of objective and message text indexed by [level,
 * slot]. Awake caches the fade animator and the AudioManager, then fills both tables with 10 rows
 * of 6 columns. The instance property finds the scene's Level_Manager on first use. The banner
 * methods write text into the banner and activate it; the parameterless one steps through the
 * message table using the index field. FadeIn and FadeOut activate the fade image and set exactly
 * one of two animator bools.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_Manager : MonoBehaviour 
{
	public static string money = "money";

	static Level_Manager _instance;
	/// <summary>
	/// levels selects the row in both tables and must stay between 0 and 9. Row 0 holds the texts
	/// marked for Level 1.
	/// </summary>
	public static int levels;

	//---------------------------------------------------------------------------------------------------------------//

	public static string[,] Objectives;												// [level number, objective index] for storing objectives of levels

	//---------------------------------------------------------------------------------------------------------------//

	public static string[,] Messages;												// [level number, Message index] for storing messages of level

	//---------------------------------------------------------------------------------------------------------------//

	[Header("Current Message Index")]
	public int index;																// Index for accessing Messages in each level
	[Space]
	public GameObject Player;														// Player object
	[Space]
	public GameObject PlayerUI;														// PlayerUI object
	/// <summary>
	/// L1_script switches PlayerCamera off and SceneCamera on for its camera-path step, then
	/// switches them back afterwards.
	/// </summary>
	[Space]
	public GameObject PlayerCamera;
	[Space]
	public GameObject SceneCamera;
	/// <summary>
	/// Serializable lets the nested banner and text references be assigned in the inspector. Every
	/// banner method needs both of them set.
	/// </summary>
	[System.Serializable]
	public class ObjectiveBanner
	{
		public GameObject banner;
		public Text msg;
	}

	//---------------------------------------------------------------------------------------------------------------//

	public ObjectiveBanner ObjBanner;												// Objective banner holding [banner and message display] takes an Objective and Message when a new on is invoked

    //---------------------------------------------------------------------------------------------------------------//

	[Header("Time For Each Level")]
	public float[] time;

    //---------------------------------------------------------------------------------------------------------------//

    [Header("Bonus For Each Level")]
    public float[] Bonus;
    
    //---------------------------------------------------------------------------------------------------------------//
    
    public GameObject[] panels;														// Safe for all level panels

	/// <summary>
	/// FadeImg must be assigned before Awake runs, because Awake reads its Animator.
	/// </summary>
	public GameObject FadeImg;
	Animator fadeAnim;

	//---------------------------------------------------------------------------------------------------------------//

	public AudioManager Audio;

	//---------------------------------------------------------------------------------------------------------------//
	//---------------------------------------------------------------------------------------------------------------//
	//---------------------------------------------------------------------------------------------------------------//

	public static Level_Manager instance
	{
		// FindObjectOfType searches the loaded scene and returns null if no active Level_Manager
		// exists. The result is cached in _instance, so the search runs only while the cache is
		// null.
		get
		{
			// Unity's overloaded == also treats a destroyed Level_Manager as null, so the next
			// access searches the scene again.
			if(_instance == null)
			{
				_instance = FindObjectOfType<Level_Manager>();
			}

			return _instance;
		}
	}

	//---------------------------------------------------------------------------------------------------------------//

	void Awake()
	{
		// Awake fills the static tables. Level scripts read them from their own Start and Update,
		// and for objects present at scene load Unity runs every Awake before any Start.
		fadeAnim = FadeImg.GetComponent<Animator> ();
		// Replaces any inspector value with the AudioManager on this same object, or with null if
		// there is none.
		Audio = GetComponent<AudioManager>();

		// A rectangular array requires every row to have six entries, so levels with fewer
		// objectives are padded with string.Empty. For example, Objectives[1, 5] is "Now Move To
		// Basement".
		Objectives = new string[10, 6]
		{
			{ 												// For Level 1
				"Find A Way Out",
				"Find A Key And Open The Door",
				"Push The Boxes To Their Corresponding Symbol Position",
				string.Empty,
				string.Empty,
				string.Empty
			},
			{ 												// For Level 2
				"Find A Pickaxe",
				"Use Pickaxe To Make A Way By Breaking Stones",
				"Find Access Card To Deactivate Laser Grid",
				"Locate The Key To Pass Through Locked Door",
				"Find A Way To Extinguish Fire",
				"Now Move To Basement"
			},
			{ 												// For Level 3
				"Move Towards The Halway",
				"Find The Key To Halway Door",
				"Locate Pickaxe And Break The Stones To Clear Your Way",
				"Break The Stones To Clear Your Way",
				"Turn Off Generator To Deactivate Main Laser Grid",
				string.Empty
			},
			{ 												// For Level 4
				"Pass Through Hurdles Into Next Halway",
				"Find A Button For Gas Exaust",
				"Gas Now Exausted... Continue Your Journey And Cross The Sewer",
				"Find A Generator And Start It To Use The Elevator",
				"Go To Top And Come Out",
				string.Empty
			},
			{ 												// For Level 5
				"Push The Rock Blocks To Make Way",
				"Go To Stairs",
				"Push The Blocks onto Thier Respective Symbol Platform",
				"Use The Stairs To Go Upwards",
				"Find The Key To Hallway Door In Next Room",
				string.Empty
			},
			{ 												// For Level 6
				"Go Upstairs",
				"This Door is Locked. Go Downwards And Find A Secret Way",
				"Use This Duct To Go Into Other Room",
				"Find The Key At Rooftop To Open This Door",
				"Find A Key In Basement To Open Next Door",
				string.Empty
			},
			{ 												// For Level 7
				"Go In Next Room And Unlock Door",
				"Beware Of Traps... Move Down The Stairs",
				"Move Into Halway",
				"Ops!! This Side Is BLOCKED... Find A New Way",
				"Disable The Laser",
				"Use AC vents, Find And Unlock Door To Stairs"
			},
			{ 												// For Level 8
				"Avoid The Obstacles And Move To Upper Door",
				"Find The Key To Next Door",
				"Get The Keycard For Disabling the Moving Laser",
				"Now Get The Key Of Door To Move Out",
				string.Empty,
				string.Empty
			},
			{ 												// For Level 9
				"Run, Pick Keys And Unlock Last Door Of Corridor",
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			{ 												// For Level 10
				"Disable Laser And Break Stones To Pickup Al Keys",
				"Unlock The Door",
				"Move Into Great Hall",
				"Solve The Puzzle By Pushing Boxes",
				string.Empty,
				string.Empty
			}
		};

		// Same 10 by 6 shape as Objectives, with its own text per slot. The trailing comma in the
		// Level 7 row is legal in a C# array initializer.
		Messages = new string[10, 6]
		{
			{ 												// for level 1
				"Where Am I?? How I Came Up Here?",
				"Find A Way To Exit This Room",
				"The Door Is Locked",
				"This Hallway Is A DeadEnd... I Must Try The Other One",
				"Push The Boxes To Their Corresponding Symbol Position",
				string.Empty
			},
			{												// for level 2
				"Rocks!! I Must Find Something To Break Them... Might A Picaxe Can Work For Me",
				"Find Access Card To Deactivate Laser Grid",
				"Locate The Key To Pass Through Locked Door",
				"There Must Be A Panel To Start Shower",
				"Now Move To Basement",
				string.Empty
			},
			{												// for level 3
				"This Laser Grid Isn't Blinking There Must Be A Mechanism To Shut It Down",
				"Find The Key To Hallway Door",
				"Find A Tool To Break The Stones",
				"Turn Off Generator To Deactivate Main Laser Grid",
				string.Empty,
				string.Empty
			},
			{												// for level 4
				"These Hurdles Can't Stop Me For Going Forward",
				"It Seems The Next Area Is Contaminated With Some Kind Of Poisnous Gas... I Should Find A Way TO Exaust It",
				"There Must Be A Panel In This Room",
				"Thanks God... Gas Now Exausted... I Should Quickly Move From This Area",
				"Find A Generator And Start It To Use The Elevator",
				string.Empty
			},
			{												// for level 5
				"There Is No Way Furthur.... Ooh I Think These Block Are Moveable",
				"Thank God Stairs",
				"Oops!! Stairs Blocked. Push The Rock Blocks onto Thier Respective Symbol Platform",
				"Use The Stairs To Go Upwards",
				"Find The Key To Hallway Door In Next Room",
				string.Empty
			},
			{												// for level 6
				"Go Upstairs",
				"This Door is Locked. Go Downwards And Find A Secret Way",
				"Use This Duct To Go Into Other Room",
				"The Door Is Locked Find ",
				"Find A Key In Basement To Open Next Door",
				string.Empty
			},
			{												// for level 7
				"Go In Next Room And Unlock Door",
				"Beware Of Traps... Move Down The Stairs",
				"Move Into Hallway",
				"Oops!! This Side Is BLOCKED... Find A New Way",
				"Disable The Laser",
				"Use AC vents, Find And Unlock Door To Stairs",
			},
			{												// for level 8
				"Avoid The Obstacles And Move To Upper Door",
				"Find The Key To Next Door",
				"Get The Keycard For Disabling the Moving Laser",
				"Now Get The Key Of Door To Move Out",
				string.Empty,
				string.Empty
			},
			{												// for level 9
				"Run, Pick Keys And Unlock Last Door Of Corridor",
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			{												// for level 10
				"AS I Have Collected All The Keys Now I Can Unlock The Door",
				"I Think I Am Closing To The End Of This Mystery Place",
				"Push These Boxes To Complete The Puzzle",
				string.Empty,
				string.Empty,
				string.Empty
			}
		};
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void ShowObjBanner(int obj)
	{
		// obj must be 0 to 5; any other value throws IndexOutOfRangeException before the banner is
		// shown.
		ObjBanner.msg.text = Objectives[levels, obj];
		ObjBanner.banner.SetActive(true);
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void ShowMsgBanner()
	{
		// Reads first and increments afterwards. With index at 2, this shows Messages[levels, 2]
		// and leaves index at 3. At index 6 the read throws, so index stays at 6.
		ObjBanner.msg.text = Messages[levels, index];
		ObjBanner.banner.SetActive(true);

		index ++;
		print(index);
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void ShowMsgBanner(int msg)
	{
		// Shows a fixed slot of the message table without reading or changing index.
		ObjBanner.msg.text = Messages[levels, msg];
		ObjBanner.banner.SetActive(true);
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void ShowMsgBanner(string str)
	{
		// Displays arbitrary text, as LaserSwitchDeactivation and DetectTriggerMessage do with
		// their own strings. index is not touched.
		ObjBanner.msg.text = str;
		ObjBanner.banner.SetActive(true);
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void FadeIn()
	{
		// The image is activated first so its Animator runs. The two bools are then set as a pair
		// so that only the fadeIn flag is true.
		FadeImg.SetActive(true);

		fadeAnim.SetBool("fadeIn", true);
		fadeAnim.SetBool("fadeOut", false);
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void FadeOut()
	{
		// Mirror of FadeIn: it leaves only fadeOut true, so a stale fadeIn from an earlier call
		// cannot stay set.
		FadeImg.SetActive(true);

		fadeAnim.SetBool("fadeIn", false);
		fadeAnim.SetBool("fadeOut", true);
	}

	//---------------------------------------------------------------------------------------------------------------//
}
