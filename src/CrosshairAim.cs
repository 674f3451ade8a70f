/*
 * Keeps a GUITexture crosshair centred each frame and, when a touch begins on it, posts an
 * "Aiming" notification and shows AimTexture.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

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
		bool aiming = false;
		Rect pixelInset = guiTexture.pixelInset;
		// Screen.width / 2 is integer division, so a width of 480 with varrealx 32 puts the inset
		// at x 208.
		pixelInset.x = Screen.width / 2 - varrealx;
		pixelInset.y = Screen.height / 2 - varrealy;
		guiTexture.pixelInset = pixelInset;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
			{
				touchCount++;
				NotificationCenter.DefaultCenter().PostNotification(this, "Aiming");
				guiTexture.texture = AimTexture;
				aiming = true;
			}
			else if (!aiming)
			{
				guiTexture.texture = AimNot;
			}
		}
	}

	public virtual void Main()
	{
	}
}
