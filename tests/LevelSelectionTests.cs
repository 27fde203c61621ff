/*
 * Tests of the level-select carousel. SelectLevelScene builds four cards, three in view at x -250,
 * 0 and 250 plus a spare. It hands them to the prefabs controller, wires the arrows into the menu
 * controller and runs one frame so the cards lay themselves out. Visible reads back the full level
 * index each on-screen card shows, ordered by x, so tests can check scrolling, arrow visibility
 * and where a tapped card leads. The config holds 15 levels, so the last three-card view starts at
 * index 12.
 */
using System.Linq;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class LevelSelectionTests : LevelSceneTest
{
	GameObject[] cards;
	GameObject left, right;
	SelectLevelMenuController menu;

	/// <summary>The SelectLevelMenu scene: three cards at -250, 0, 250, a spare off-screen, two arrows.</summary>
	void SelectLevelScene(bool useAnimation = false)
	{
		new GameObject("Camera", typeof(Camera));
		// Card i sits at i * 250 - 250, which gives -250, 0 and 250, and 500 for the spare.
		cards = Enumerable.Range(0, 4).Select(i => Card(i * 250f - 250f)).ToArray();
		SelectLevelPrefabsController prefabs = Make<SelectLevelPrefabsController>();
		Set(prefabs, "prefabLevelList", cards.Take(3).ToArray());
		Set(prefabs, "additionalLevelPrefab", cards[3]);
		Set(prefabs, "useAnimation", useAnimation);
		menu = Make<SelectLevelMenuController>();
		menu.levelUIController = prefabs;
		menu.leftButton = left = new GameObject("Left");
		menu.rightButton = right = new GameObject("Right");
		UnityHost.RunFrames(1);
	}

	static GameObject Card(float x)
	{
		// The UIButton and click controller make the card tappable, and the frame is the card's
		// own sprite.
		GameObject card = new GameObject("Card", typeof(UISprite), typeof(UIButton), typeof(LevelUIController), typeof(LevelUIClickController));
		card.transform.localPosition = new Vector3(x, 0f, 0f);
		LevelUIController ui = card.GetComponent<LevelUIController>();
		Set(ui, "frame", card.GetComponent<UISprite>());
		Set(ui, "levelImage", Make<UISprite>());
		Set(ui, "caption", Make<UILabel>());
		return card;
	}

	/// <summary>Full indices of the levels on the cards in view, left to right.</summary>
	int[] Visible()
	{
		// The small tolerance keeps in view a card that ends its slide a hair past 250.
		return cards.Where(c => System.Math.Abs(c.transform.localPosition.x) <= 250.01f).OrderBy(c => c.transform.localPosition.x)
			.Select(c => c.GetComponent<LevelUIClickController>().CurrentLevelIndex).ToArray();
	}

	[Fact]
	public void FreshInstallShowsTheFirstRoomsAndAnOpenOneLoads()
	{
		SelectLevelScene();
		Assert.Equal(new[] { 0, 1, 2 }, Visible());
		// Only level 0 is open on a fresh install; closed levels show the closed frame.
		Assert.Equal(new[] { "frame", "frame_close", "frame_close" }, cards.Take(3).Select(c => c.GetComponent<UISprite>().spriteName));
		Assert.Equal(Localization.Get("level_name_1"), ((UILabel)Get(cards[0].GetComponent<LevelUIController>(), "caption")).text);
		Assert.Equal("Level1", ((UISprite)Get(cards[0].GetComponent<LevelUIController>(), "levelImage")).spriteName);
		Assert.False(left.activeSelf);
		Assert.True(right.activeSelf);

		// One click scrolls by one level, and the left arrow then shows.
		menu.OnRightButtonClick();
		Assert.Equal(new[] { 1, 2, 3 }, Visible());
		Assert.True(left.activeSelf);
		menu.OnLeftButtonClick();
		Assert.Equal(new[] { 0, 1, 2 }, Visible());
		Assert.False(left.activeSelf);

		// Tapping the open first card loads Level1 and sets pack 0, level 0 as the current level.
		UnityHost.Tap(cards[0]);
		Assert.Equal(new[] { "Level1" }, Requested);
		Assert.Equal(0, PackConfigManager.Instance.ActualPackIndex);
		Assert.Equal(0, PackConfigManager.Instance.ActualLevelIndex);
	}

	// The carousel starts at the last completed level, or at the forced index (then cleared), clamped
	// so three cards fit; an arrow hides at its end.
	[Theory]
	[InlineData(11, -1, 11)]
	[InlineData(13, -1, 12)]
	[InlineData(-1, 5, 5)]
	public void CarouselStartsAtLastCompletedOrForcedOnceClamped(int completedUpTo, int forced, int start)
	{
		for (int i = 0; i <= completedUpTo; i++)
			PackConfigManager.Instance.GetFullLevelList()[i].CurrentLevelState = LevelState.Level_Complete;
		GameManager.Instance.forcedUIStartLevelIndex = forced;
		SelectLevelScene();

		// Completing up to 11 starts at 11; completing up to 13 would start at 13 but is clamped
		// to 12, the last start that fits three cards; a forced 5 applies when nothing is
		// complete.
		Assert.Equal(new[] { start, start + 1, start + 2 }, Visible());
		Assert.Equal(start > 0, left.activeSelf);
		Assert.Equal(start < 12, right.activeSelf);
		// The forced index is cleared once it has been used.
		Assert.Equal(-1, GameManager.Instance.forcedUIStartLevelIndex);
		// scrolling right stops at the last three levels, where the arrow hides
		menu.OnRightButtonClick();
		// One right click moves one view on, also capped at 12.
		int next = System.Math.Min(start + 1, 12);
		Assert.Equal(new[] { next, next + 1, next + 2 }, Visible());
		Assert.Equal(next < 12, right.activeSelf);
	}

	[Fact]
	public void AnimatedScrollSlidesTheSpareInAndIgnoresTapsWhileMoving()
	{
		SelectLevelScene(useAnimation: true);
		menu.OnRightButtonClick();
		// The second click comes while the first slide is still running, and it is ignored.
		menu.OnRightButtonClick();
		// No frame has run yet, so the view has not moved.
		Assert.Equal(new[] { 0, 1, 2 }, Visible());
		UnityHost.RunFrames(30);
		Assert.Equal(new[] { 1, 2, 3 }, Visible());
		// After the slide, exactly three cards sit in the three slots.
		Assert.Equal(new[] { -250f, 0f, 250f }, cards.Select(c => c.transform.localPosition.x).Where(x => x >= -250f && x <= 250f).OrderBy(x => x));
		Assert.True(left.activeSelf);

		menu.OnLeftButtonClick();
		UnityHost.RunFrames(30);
		Assert.Equal(new[] { 0, 1, 2 }, Visible());
		Assert.False(left.activeSelf);
	}

	// A locked card offers the bonus packs, a closed one does nothing, a complete one loads its level.
	[Theory]
	[InlineData(UILevelState.level_Lock, "BonusMenu", 0, 0)]
	[InlineData(UILevelState.level_Close, null, 0, 0)]
	[InlineData(UILevelState.level_Complete, "Level11", 1, 1)]
	public void CardTapFollowsItsState(UILevelState state, string scene, int pack, int level)
	{
		new GameObject("Camera", typeof(Camera));
		GameObject card = Card(0f);
		// The card stands alone, without the menu, at full index 10: pack 1, level 1, scene
		// Level11.
		card.GetComponent<LevelUIController>().SetLevelState(state);
		card.GetComponent<LevelUIClickController>().CurrentLevelIndex = 10;
		// A known bonus return point, so the test can see whether the tap changes it.
		GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";

		UnityHost.Tap(card);
		Assert.Equal(scene == null ? new string[0] : new[] { scene }, Requested);
		Assert.Equal(pack, PackConfigManager.Instance.ActualPackIndex);
		Assert.Equal(level, PackConfigManager.Instance.ActualLevelIndex);
		// Only a locked card records SelectLevelMenu as the place the bonus menu returns to.
		Assert.Equal(state == UILevelState.level_Lock ? "SelectLevelMenu" : "StartMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
	}
}
