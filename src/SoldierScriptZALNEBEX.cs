/*
 * Removes this soldier on levels outside enableOnLevels. When the ZALNEBEXEnemyScripts on the same
 * object reports death, it awards the soldier's score once by adding it to the persisted
 * "scoreValue" in PlayerPrefs and showing the new total. It then shows a copy of the score object,
 * plays the death sound through the main camera's AudioSource, and two seconds later drops a
 * dollar bundle beside the body.
 */
using UnityEngine;
using UnityEngine.UI;
using ZALNEBEX;
public class SoldierScriptZALNEBEX : MonoBehaviour
{
    //Character Values

    public Camera MainCam;
    public int[] enableOnLevels;
    ZALNEBEXEnemyScripts script;
    /// <summary>
    /// Set in Start and cleared on the first Update that sees the enemy dead, so the reward runs
    /// once per soldier even though isDead stays true.
    /// </summary>
    bool calculateScore;
    public int score = 150;

    public GameObject scoreObject;
    public TextMesh scoretext;

    public GameObject dollarBundle;

    public AudioClip deadSound;
    public AudioClip AttackSound;

    public NavMeshAgent agent;

    /// <summary>
    /// Static, so one value is shared by every soldier: each soldier's Start sets it false, and any
    /// soldier's death sets it true.
    /// </summary>
    public static bool pressed = false;

    void Start()
    {
        pressed = false;
        script = GetComponent<ZALNEBEXEnemyScripts>();
        calculateScore = true;

        // The current level is the one Level_Manager plays. An empty enableOnLevels keeps the
        // soldier on every level.
        int level = Level_Manager.levels;

        bool toBeDestroyed = true;
        for (int i = 0; i < enableOnLevels.Length; i++)
        {
            if (level == enableOnLevels[i])
            {
                toBeDestroyed = false;
                break;
            }
        }
        // Example: with enableOnLevels {2, 4}, level 3 finds no match and the soldier is
        // destroyed, while level 4 breaks out early and keeps it.
        if (toBeDestroyed == true && enableOnLevels.Length > 0)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (script.isDead && calculateScore)
        {
            pressed = true;
            calculateScore = false;
            Invoke("DropDollar",2);
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first kill stores just this
            // soldier's score, 150 by default.
            PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + score);
            scoretext.text = PlayerPrefs.GetInt("scoreValue").ToString();
            PlayerPrefs.Save();
            DisplayTextOnCollision();
            MainCam.GetComponent<AudioSource>().PlayOneShot(deadSound);
        }
    }

    void DisplayTextOnCollision()
    {
        // The copy appears at the template's own position rather than the soldier's, and it is
        // destroyed after two seconds.
        GameObject text_3D = Instantiate(scoreObject, scoreObject.transform.position, scoreObject.transform.rotation);
        text_3D.GetComponent<Renderer>().enabled = true;
        Destroy(text_3D, 2f);
    }

    void DropDollar()
    {
        Vector3 positionVector = transform.position;
        // The offsets are in world space: 1.2 along z and 0.4 along x from the soldier's position.
        positionVector.z += 1.2f;
        positionVector.x += 0.4f;

        Instantiate(dollarBundle, positionVector, Quaternion.identity);
    }




}
