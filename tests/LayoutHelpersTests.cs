/*
 * Tests for the menu-scene layout components: each test sets the screen size, builds objects and
 * checks what the components work out when they start. Build sets a component's fields while its
 * object is inactive, so the component wakes with them as it would from a scene file. Types passed
 * in before are added ahead of it, so a component such as UIRoot is already there when the tested
 * one wakes.
 */
using System;
using UnityEngine;
using EscapeEngine;
using EscapeEngine.UILogic;
using Xunit;

/// <summary>The layout helpers of the menu scenes.</summary>
public class LayoutHelpersTests : GameTest
{
	public override void Dispose()
	{
		// The blur test sets no screen size and expects a texture a quarter of this one, so the
		// size is reset here before the base teardown.
		Screen.width = 1920;
		Screen.height = 1080;
		base.Dispose();
	}

	/// <summary>An object whose fields are set before it wakes, as a scene file's are.</summary>
	static T Build<T>(Action<T> fields, params Type[] before) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		// While the object is inactive, no added component's Awake runs until the fields are set
		// and the object is switched on below.
		go.SetActive(false);
		foreach (Type t in before)
			go.AddComponent(t);
		T c = go.AddComponent<T>();
		fields(c);
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void MenuSceneLaysOutItsRootLoadingScreenButtonsAndPacks()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Camera camera = Make<Camera>();
		UIRoot root = Build<UIProportionController>(p => { }, typeof(UIRoot)).GetComponent<UIRoot>();
		// At 1024 by 768 with the default resolution type, the test expects an active height of
		// 720.
		Assert.Equal(720, root.activeHeight);

		Transform loading = Make<LoadingScreenController>().transform;
		// The loading screen is expected to put itself under the camera and sit 50 units up.
		Assert.Same(camera.transform, loading.parent);
		Assert.Equal(50f, loading.localPosition.y);

		foreach (UIButtonPlatformChecker.UIButtonType type in Enum.GetValues(typeof(UIButtonPlatformChecker.UIButtonType)))
		{
			var button = Build<UIButtonPlatformChecker>(b => b.currentButtonType = type);
			// Of all the button types, only btn_Bonus stays active.
			Assert.Equal(type == UIButtonPlatformChecker.UIButtonType.btn_Bonus, button.gameObject.activeSelf);
		}

		UIPackItemController[] packs = new UIPackItemController[2];
		for (int i = 0; i < 2; i++)
		{
			packs[i] = Build<UIPackItemController>(p =>
			{
				p.ribbonSprite = Make<UISprite>();
				p.ribbonCloseCrossSprite = Make<UISprite>();
				p.circleMaskSprite = Make<UISprite>();
			});
			// PackIndex is set after the object wakes, and the checks below expect that to apply
			// the pack's locked or open look from the bundled config.
			packs[i].PackIndex = i;
		}
		Assert.Equal("ribbon_close", packs[1].ribbonSprite.spriteName);
		Assert.True(packs[1].ribbonCloseCrossSprite.enabled);
		// Opening pack 0 by SetItemState hides the cross and dims the circle mask to 0.4.
		packs[0].SetItemState(true, false);
		Assert.False(packs[0].ribbonCloseCrossSprite.enabled);
		Assert.Equal(0.4f, packs[0].circleMaskSprite.alpha);

		// Pack 1 is locked in the bundled pack config; pack 0 is open.
		UnityHost.Tap(packs[1].gameObject);
		// Tapping the locked pack loads nothing.
		Assert.Null(Application.loadedLevelName);
		UnityHost.Tap(packs[0].gameObject);
		Assert.Equal("SelectLevelMenu", Application.loadedLevelName);
		Assert.Equal(0, PackConfigManager.Instance.ActualPackIndex);
	}

	[Theory]
	[InlineData(1920, 1080, UIProportionController.ResolutionType.resolutionByWidthHeight, 640)]
	[InlineData(1920, 1080, UIProportionController.ResolutionType.resolutionByWidthOnly, 540)]
	public void ProportionControllerFitsTheBaseSize(int width, int height, UIProportionController.ResolutionType type, int uiHeight)
	{
		Screen.width = width;
		Screen.height = height;
		// The same 1920 by 1080 screen gives 640 by width and height but 540 by width alone.
		var root = Build<UIProportionController>(p => p.currentUIResolution = type, typeof(UIRoot)).GetComponent<UIRoot>();
		Assert.Equal(uiHeight, root.activeHeight);
	}

	[Theory]
	[InlineData(768, 1024, 1024)]
	[InlineData(800, 1280, 1136)]
	[InlineData(640, 1136, 1136)]
	[InlineData(1000, 1000, 1024)]
	public void UIControllerPicksTheHeightByAspectRatio(int width, int height, int uiHeight)
	{
		Screen.width = width;
		Screen.height = height;
		var root = Build<UIController>(c => { }, typeof(UIRoot)).GetComponent<UIRoot>();
		// The height follows the shape of the screen: 768 by 1024 and 1000 by 1000 give 1024,
		// while the taller 800 by 1280 and 640 by 1136 give 1136.
		Assert.Equal(uiHeight, root.manualHeight);
	}

	[Fact]
	public void BlurImageRendersAQuarterSizeTextureAndPutsTheCameraBack()
	{
		Camera camera = Make<Camera>();
		// The camera mask and sprite layer are set here so the test can check that both are put
		// back after the grab.
		camera.cullingMask = 5;
		UISprite sprite = Make<UISprite>();
		sprite.gameObject.layer = 3;
		var blur = Make<BlurImage>();
		Set(blur, "inputSprites", new[] { sprite });
		Set(blur, "outputTexture", Make<UITexture>());
		Set(blur, "_camera", camera);

		UnityHost.RunFrames(45);
		var output = (UITexture)Get(blur, "outputTexture");
		// After 45 frames no texture has been made yet.
		Assert.Null(output.mainTexture);
		// the grab finds both blur shaders and runs its passes
		Assert.DoesNotContain("You should move", CaptureLog(() => UnityHost.RunFrames(10)));
		// Quarter size: 1920 / 4 = 480 and 1080 / 4 = 270.
		Assert.Equal(480, output.mainTexture.width);
		Assert.Equal(270, output.mainTexture.height);
		// The camera's mask, clear flags and size, and the sprite's layer, all come back after
		// rendering.
		Assert.Equal(5, camera.cullingMask);
		Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
		Assert.Equal(5f, camera.orthographicSize);
		Assert.Equal(3, sprite.gameObject.layer);
	}
}
