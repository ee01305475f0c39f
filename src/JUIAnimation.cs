using UnityEngine;
using System.Collections;

/// <summary>
/// One animated part of a page, panel or popup. Callers ask every part for all three entry types
/// (or all three exit types), and each part plays only its own pair: a nav bar slides between its
/// shown and hidden places, an animator part drives its Animator, a fade part fades its sprite.
/// </summary>
public class JUIAnimation : MonoBehaviour {

	public enum AnimationType { EnterNavBar, ExitNavBar, animatorIn, animatorOut, FadeIn, FadeOut }

	// The entry type of this part's pair: EnterNavBar, animatorIn or FadeIn.
	public AnimationType animationType = AnimationType.EnterNavBar;
	public Vector3 shownPosition;
	public Vector3 hiddenPosition;
	public float time = 0.5f;

	public void StartAnimationWithParam(AnimationType type)
	{
		// Each pair is an entry type followed by its exit type.
		if(type != animationType && type != animationType + 1)
			return;
		switch(type)
		{
		case AnimationType.EnterNavBar:
			MoveTo(shownPosition);
			break;
		case AnimationType.ExitNavBar:
			MoveTo(hiddenPosition);
			break;
		case AnimationType.animatorIn:
			GetComponent<Animator>().SetInteger("Index", 1);
			break;
		case AnimationType.animatorOut:
			GetComponent<Animator>().SetInteger("Index", 0);
			break;
		case AnimationType.FadeIn:
			StartCoroutine(Fade(1));
			break;
		case AnimationType.FadeOut:
			StartCoroutine(Fade(0));
			break;
		}
	}

	void MoveTo(Vector3 place)
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", place.x, "y", place.y, "z", place.z, "time", time, "easetype", "easeOutQuint"));
	}

	IEnumerator Fade(float alpha)
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color from = sprite.color;
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			sprite.color = new Color(from.r, from.g, from.b, from.a + (alpha - from.a) * t / time);
			yield return null;
		}
		sprite.color = new Color(from.r, from.g, from.b, alpha);
	}
}
