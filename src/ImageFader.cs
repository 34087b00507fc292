using UnityEngine;
using UnityEngine.UI;

public class ImageFader : MonoBehaviour 
{
	Animator anim;
	Image img;
	bool enabled;

	void Start () 
	{
		anim = GetComponent<Animator>();
		img = GetComponent<Image>();
	}

	/// <summary>
	/// Toggles the image when the animator starts moving back to Default, then clears both fade
	/// flags so the fade doesn't replay.
	/// </summary>
	void FixedUpdate () 
	{
		AnimatorStateInfo nextState = anim.GetNextAnimatorStateInfo(0);
		AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(0);

		print(nextState.IsName("Default"));

		// The current state must not be Default, so an idle Default-to-Default transition doesn't
		// toggle the image; a fade flag must be set, so the rest of the transition doesn't either.
		if(nextState.IsName("Default") && !currentState.IsName("Default") && (anim.GetBool("fadeIn") || anim.GetBool("fadeOut")))
		{
			img.enabled = !img.enabled;
			anim.SetBool("fadeIn", false);
			anim.SetBool("fadeOut", false);
		}
	}
}
