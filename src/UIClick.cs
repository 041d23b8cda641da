/*
 * Plays the shared UI click effect whenever this object gets OnClick.
 */
using UnityEngine;

public class UIClick : MonoBehaviour
{
	void OnClick()
	{
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
	}	
}
