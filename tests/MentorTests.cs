/*
 * Tests of the mentor, which shows its text in steps split at <tc>. Scene builds the mentor's
 * object tree and sets each controller field by name. The right panel and lock screen go under the
 * tagged mentor object, while the left panel and the hider sit outside it. Each panel has a text
 * label, a continue button and a continue label. The tests tap buttons, the lock screen and the
 * hider, and run mentor actions, then check which step both panels show and which parts are
 * active.
 */
using EscapeEngine;
using UnityEngine;
using Xunit;

public class MentorTests : PuzzleTest
{
	GameObject mentor, right, left, hider;
	UILabel rightText, leftText;
	MentorContinueButton rightButton, leftButton;
	MentorContinueLabel leftLabel;
	MentorLockScreen lockScreen;

	// One mentor panel: its text, continue button and continue label.
	static UILabel Panel(GameObject panel, out MentorContinueButton button, out MentorContinueLabel label)
	{
		// The button needs a collider to take taps; the tests later check that this collider is
		// switched off.
		button = Child(panel, "Continue", typeof(BoxCollider), typeof(MentorContinueButton)).GetComponent<MentorContinueButton>();
		label = Child(panel, "ContinueLabel", typeof(UILabel), typeof(MentorContinueLabel)).GetComponent<MentorContinueLabel>();
		return Child(panel, "Text", typeof(UILabel)).GetComponent<UILabel>();
	}

	// The level's mentor: the right panel and the lock screen under the tagged mentor panel, the left
	// panel and the hider beside it; the mentor shows the start text at level start.
	void Scene(string startText)
	{
		var controller = Make<MentorController>("Mentor");
		mentor = controller.gameObject;
		mentor.tag = TagConstants.kMentorPanel;
		var sides = mentor.AddComponent<MentorLeftRightController>();
		right = Child(mentor, "Right");
		rightText = Panel(right, out rightButton, out MentorContinueLabel rightLabel);
		left = new GameObject("Left");
		leftText = Panel(left, out leftButton, out leftLabel);
		// The left continue label starts off, so the first test can see the mentor turn it on.
		leftLabel.GetComponent<UILabel>().enabled = false;
		left.SetActive(false);
		lockScreen = Child(mentor, "LockScreen", typeof(BoxCollider), typeof(MentorLockScreen)).GetComponent<MentorLockScreen>();
		hider = new GameObject("Hider", typeof(BoxCollider), typeof(MentorHiderController));
		// The hider starts inactive; it is expected to appear only on the last step.
		hider.SetActive(false);
		foreach (var (field, value) in new (string, object)[] { ("leftMentor", left), ("leftMentorTextLabel", leftText), ("leftContinueLabel", leftLabel),
			("leftContinueButton", leftButton), ("rightMentor", right), ("rightMentorTextLabel", rightText), ("rightContinueLabel", rightLabel),
			("rightContinueButton", rightButton) })
			Set(sides, field, value);
		// ActivateMentorOnStart and StartMentorInstruction make the mentor show the start text
		// when it starts on the next frame.
		foreach (var (field, value) in new (string, object)[] { ("mentorTextLabel", rightText), ("continueButton", rightButton),
			("continueLeftMentorButton", leftButton), ("continueLabel", rightLabel), ("lockScreen", lockScreen), ("ActivateMentorOnStart", true),
			("StartMentorInstruction", startText), ("mentorLeftRightController", sides), ("MentorHider", hider) })
			Set(controller, field, value);
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void TheStartTextIsReadStepByStepAndTheHiderClosesTheMentor()
	{
		Scene("Look around<tc>Find the key");
		// Both panels show the same step, here the part before the first <tc>.
		Assert.Equal("Look around", rightText.text);
		Assert.Equal("Look around", leftText.text);
		Assert.True(leftLabel.GetComponent<UILabel>().enabled);
		Assert.True(lockScreen.IsActive);
		Assert.False(hider.activeSelf);

		UnityHost.Tap(rightButton.gameObject);
		Assert.Equal("Find the key", rightText.text);
		Assert.Equal("Find the key", leftText.text);
		// On the last step the lock screen lifts, both continue colliders turn off and the hider
		// appears.
		Assert.False(lockScreen.IsActive);
		Assert.False(rightButton.GetComponent<BoxCollider>().enabled);
		Assert.False(leftButton.GetComponent<BoxCollider>().enabled);
		Assert.True(hider.activeSelf);

		// Tapping the hider closes both the mentor and the hider itself.
		UnityHost.Tap(hider);
		Assert.False(mentor.activeSelf);
		Assert.False(hider.activeSelf);
	}

	[Fact]
	public void AMessageIsSplitAtTcAndEveryTapAdvancesOneStepUntilTheLast()
	{
		Scene("Hello");
		// The empty part between two <tc> marks is skipped: one tap goes from One straight to Two.
		Act<ShowMessageAction>(a => a.MessageKey = "One<tc><tc>Two<tc>Three").Invoke();
		Assert.Equal("One", rightText.text);
		// A tap on the lock screen advances the text just as the continue button does.
		UnityHost.Tap(lockScreen.gameObject);
		Assert.Equal("Two", rightText.text);
		UnityHost.Tap(rightButton.gameObject);
		Assert.Equal("Three", rightText.text);
		// Taps past the last step leave it shown.
		UnityHost.Tap(lockScreen.gameObject);
		UnityHost.Tap(rightButton.gameObject);
		Assert.Equal("Three", rightText.text);
		Assert.Equal("Three", leftText.text);

		Act<ShowMessageAction>(a => a.MessageKey = "Again<tc>More").Invoke();
		Assert.Equal("Again", rightText.text);
		// A new message brings back the lock screen and the button's collider.
		Assert.True(lockScreen.IsActive);
		Assert.True(rightButton.GetComponent<BoxCollider>().enabled);

		// The hidden mentor comes back with a new text.
		Act<HideMentor>().Invoke();
		MentorController.ShowGameMentor("Back");
		Assert.True(mentor.activeSelf);
		Assert.True(right.activeSelf);
		Assert.Equal("Back", rightText.text);
	}

	[Fact]
	public void LeftAndRightPanelsSwapAndShowTheSameStep()
	{
		Scene("One<tc>Two<tc>Three");
		// ShowLeftMentor swaps to the left panel; both panels share one step position, so the tap
		// moves on to Two.
		Act<ShowLeftMentor>().Invoke();
		Assert.True(left.activeSelf);
		Assert.False(right.activeSelf);
		UnityHost.Tap(leftButton.gameObject);
		Assert.Equal("Two", leftText.text);

		Act<HideMentor>().Invoke();
		Assert.False(mentor.activeSelf);
		Assert.False(left.activeSelf);
		Act<ShowLeftMentor>().Invoke();
		Assert.True(mentor.activeSelf);
		Assert.True(left.activeSelf);

		// Back on the right panel, the next tap reaches Three, which the left text shows as well.
		Act<ShowMentor>().Invoke();
		Assert.True(right.activeSelf);
		Assert.False(left.activeSelf);
		UnityHost.Tap(rightButton.gameObject);
		Assert.Equal("Three", leftText.text);
	}
}
