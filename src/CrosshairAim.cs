using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Keeps its GUITexture centred on screen every frame and swaps its texture on touch, posting
/// "Aiming" when a new touch begins on it.
/// </summary>
[Serializable]
[ExecuteInEditMode]
public class CrosshairAim : MonoBehaviour
{
	private int touchCount;

	public Texture2D AimTexture;

	public Texture2D AimNot;

	public float varrealx;

	public float varrealy;

	public CrosshairAim()
	{
	}

	public virtual void Update()
	{
		int num = default(int);
		Touch val = default(Touch);
		bool aiming = false;
		Rect pixelInset = ((Component)this).guiTexture.pixelInset;
		// Integer division before subtracting: on a width of 481 the centre is 240, so the inset x
		// is 240 minus varrealx.
		pixelInset.x = (float)(Screen.width / 2) - varrealx;
		((Component)this).guiTexture.pixelInset = pixelInset;
		Rect pixelInset2 = ((Component)this).guiTexture.pixelInset;
		pixelInset2.y = (float)(Screen.height / 2) - varrealy;
		((Component)this).guiTexture.pixelInset = pixelInset2;
		num = 0;
		while (num < Input.touchCount)
		{
			val = Input.GetTouch(num);
			if (val.phase == TouchPhase.Began && ((GUIElement)((Component)this).guiTexture).HitTest(val.position))
			{
				// Counts only touches that begin on the button; nothing in this class ever resets
				// or reads it.
				touchCount++;
				NotificationCenter.DefaultCenter().PostNotification(this, "Aiming");
				((Component)this).guiTexture.texture = (Texture)(object)AimTexture;
				aiming = true;
			}
			else if (!aiming)
			{
				((Component)this).guiTexture.texture = (Texture)(object)AimNot;
			}
			num++;
		}
	}

	public virtual void Main()
	{
	}
}
