/*
 * Renders a chosen set of UI sprites on their own into a blurred, quarter-size texture and shows
 * it on a UITexture one second after start. GenerateBluredTexture moves the sprites onto a
 * dedicated layer and points the shared camera at only that layer on a transparent background. It
 * then grabs with ScreenGrabber.GrabWithBlur and restores the camera settings and sprite layers in
 * turn.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Toolbox.CameraTools;


public class BlurImage : MonoBehaviour
{
	const string _blureLayer = "RealtimeBlur";

	[SerializeField]
	private UISprite[] inputSprites;
	[SerializeField]
	private UITexture outputTexture;
	[SerializeField]
	private Camera _camera;

	/// <summary>
	/// Holds each sprite's layer from before the swap so it can be put back after the grab.
	/// </summary>
	private Dictionary<UISprite, int> _spritesLayersDict = new Dictionary<UISprite, int>();
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (1);

		Texture2D bluredTexture = GenerateBluredTexture ();
		ApplyBluredTextureToUITexture (outputTexture, bluredTexture);
	}

	// Render sprites to texture, and then applay blure
	Texture2D GenerateBluredTexture ()
	{
		for (int i = 0; i < inputSprites.Length; i++)
		{
			_spritesLayersDict.Add (inputSprites [i], inputSprites [i].gameObject.layer);
			inputSprites [i].gameObject.layer = LayerMask.NameToLayer (_blureLayer);
		}

		int backupCullingMask = _camera.cullingMask;
		Color backupColor = _camera.backgroundColor;
		CameraClearFlags backupClearFlags = _camera.clearFlags;
		Rect backupRect = _camera.rect;
		float backupOrthoSize = _camera.orthographicSize;

		// Culling to the one layer means only the input sprites are drawn, and the zero-alpha
		// clear leaves everything else in the texture transparent.
		_camera.cullingMask = 1 << LayerMask.NameToLayer (_blureLayer);
		_camera.backgroundColor = new Color (0, 0, 0, 0);
		_camera.clearFlags = CameraClearFlags.SolidColor;
		_camera.rect = new Rect (0, 0, 1, 1);
		_camera.orthographicSize = 1;

		// Uses a quarter of the camera's pixel size: a 1920x1080 camera gives a 480x270 texture,
		// and integer division drops any remainder.
		Texture2D texture = new Texture2D ((int)_camera.pixelWidth / 4, (int)_camera.pixelHeight / 4, TextureFormat.ARGB32, false);

		ScreenGrabber.GrabWithBlur (_camera, ref texture, 0.2f, 2);

		// These restores must follow the grab, or the camera would keep drawing only the blur
		// layer on a transparent background.
		_camera.cullingMask = backupCullingMask;
		_camera.backgroundColor = backupColor;
		_camera.clearFlags = backupClearFlags;
		_camera.rect= backupRect;
		_camera.orthographicSize = backupOrthoSize;

		for (int i = 0; i < inputSprites.Length; i++)
		{
			UISprite sprite = inputSprites [i];
			sprite.gameObject.layer = _spritesLayersDict [sprite];
		}

		return texture;
	}

	// Apply generated texture to UITexture
	void ApplyBluredTextureToUITexture (UITexture uiTexture, Texture2D bluredTexture)
	{
		uiTexture.mainTexture = bluredTexture;
	}
}
