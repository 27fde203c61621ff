/*
 * Drives an on-screen mentor panel that shows localized instruction text in parts and moves to the
 * next part on each tap. The static helpers find the tagged panel, cache its component and forward
 * each call to it. ShowInstructionText splits the text and resets to the first part. Taps on
 * either continue button or the lock screen raise the index, and SwitchToTextPart shows that part.
 * Start subscribes those tap handlers and picks the initial shown or hidden state, so it must run
 * before any tap can advance the text.
 */
using System;
using UnityEngine;
using Utils;

namespace EscapeEngine {
  public class MentorController : MonoBehaviour {
    
    private static MentorController _mentorController;
    /// <summary>
    /// Looks up the panel by tag until one is found, then reuses the cached component. Unity's tag
    /// search only finds active objects, so while no active tagged panel exists this returns null
    /// and searches again on the next access.
    /// </summary>
    private static MentorController mentorController {
      get {
        if (_mentorController == null) {
          var mentorControllerObj = GameObject.FindGameObjectWithTag(TagConstants.kMentorPanel);
          if(mentorControllerObj != null) {
            _mentorController = mentorControllerObj.GetComponent<MentorController>();
          }
        }
        return _mentorController;
      }
    }

    public static void ShowGameMentor() {
      mentorController.ShowMentor();
    }
    public static void ShowGameMentor(string instructionText) {
      mentorController.ShowMentor(instructionText);

    }
    /// <summary>
    /// Does nothing when no tagged panel can be found.
    /// </summary>
    public static void HideGameMentor() {
      if(mentorController != null) {
        mentorController.HideMentor ();
      }
    }

    public static void ShowInstruction(string instructionText) {
      mentorController.ShowInstructionText(instructionText);
    }

    public static void ShowLeftMentor() {
      mentorController.ShowLeftMentors();
    }

    public static void ShowRightMentor() {
      mentorController.ShowRightMentors();
    }

    [SerializeField]
    private UILabel mentorTextLabel;

    [SerializeField]
    private MentorContinueButton continueButton;
    
    [SerializeField]
    private MentorContinueButton continueLeftMentorButton; 

    [SerializeField]
    private MentorContinueLabel continueLabel;
    
    [SerializeField]
    private MentorLockScreen lockScreen;

    [SerializeField]
    private bool ActivateMentorOnStart;

    [SerializeField,HideInInspector]
    private string StartMentorInstruction;

    [SerializeField]
    private MentorLeftRightController mentorLeftRightController;

    private string[] _instructions;
    private bool _isMentorActive;

    
    [SerializeField]
    private GameObject MentorHider;

    private bool wasHiderActivate;

    void Start() {
      // The flag starts from the object's own active state, so the early returns in ShowMentor and
      // HideMentor match how the panel was set up in the scene.
      _isMentorActive = gameObject.activeSelf;
      continueButton.OnMentorContinueButtonClickEvent += HandleOnMentorContinueButtonClickEvent;
      if(continueLeftMentorButton != null) { // just to be safe
        continueLeftMentorButton.OnMentorContinueButtonClickEvent += HandleOnMentorContinueButtonClickEvent;
      }
      lockScreen.OnMentorLockScreenClickEvent += HandleOnMentorLockScreenClickEvent;

      if(ActivateMentorOnStart) {
        ShowMentor(StartMentorInstruction);
      } else {
        HideMentor();
      }
    }
    
    void OnDestroy() {
      lockScreen.OnMentorLockScreenClickEvent -= HandleOnMentorLockScreenClickEvent;
      continueButton.OnMentorContinueButtonClickEvent -= HandleOnMentorContinueButtonClickEvent;
      if(continueLeftMentorButton != null) { // just to be safe
        continueLeftMentorButton.OnMentorContinueButtonClickEvent -= HandleOnMentorContinueButtonClickEvent;

      }
    }

    /// <summary>
    /// This index is set to 0 by ShowInstructionText and raised by every tap with no upper limit.
    /// SwitchToTextPart ignores values past the last part.
    /// </summary>
    private int _currentTextPartIndex;

    void HandleOnMentorLockScreenClickEvent (MentorLockScreen sender)
    { 
      _currentTextPartIndex++;
      SwitchToTextPart(_currentTextPartIndex);
    }

    void HandleOnMentorContinueButtonClickEvent (MentorContinueButton sender)
    {
      _currentTextPartIndex++;
      SwitchToTextPart (_currentTextPartIndex);
    }

    /* --- public methods --- */

    public void ShowMentor(string instructionText) {
      // When the panel is already active, only the text is replaced. Otherwise the panel is shown
      // first, so its label and buttons are enabled before the first part is set.
      if(_isMentorActive) {
        ShowInstructionText(instructionText);
        return;
      }
      
      ShowMentor ();
      
      ShowInstructionText(instructionText);
    }
        
    public void ShowMentor() {
      if(_isMentorActive) return;
      _isMentorActive = true;
      gameObject.SetActive(true);
      mentorLeftRightController.ShowMentor();
    }

    public void HideMentor() {
      // Hiding also turns off MentorHider. Because wasHiderActivate stays true, a later last step
      // will not turn the hider back on.
      if (!_isMentorActive) return;
      _isMentorActive = false;
      gameObject.SetActive(false);
      mentorLeftRightController.HideMentor();
      MentorHider.SetActive(false);
    }

    public void ShowInstructionText(string instructionText) {
      _currentTextPartIndex = 0;
      string[] separatingStrings = { "<tc>" };
      // For example, localized text "Hello<tc>Tap here" gives two parts. Empty parts from adjacent
      // or trailing separators are dropped. Text with no separator gives a single part, which is
      // already the last one, so the continue controls turn off at once.
      _instructions = Localization.Get(instructionText).Split (separatingStrings, StringSplitOptions.RemoveEmptyEntries);

      SwitchToTextPart(_currentTextPartIndex);
      
      // mirror left/right about inforamtion
      mentorLeftRightController.SetActualInformation();

    }

    private void SwitchToTextPart(int textPartIndex) {
      // An index past the end leaves the label unchanged, but the left/right information below is
      // still refreshed.
      if (textPartIndex < _instructions.Length) {
        mentorTextLabel.text = _instructions[textPartIndex];
        // The tap sound plays only when moving past the first part, not when new text is first
        // shown.
        if(textPartIndex != 0) {
          MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
        }      
        // On the last step the continue button, its label and the lock screen are turned off, so
        // no more taps advance the text.
        if (textPartIndex == _instructions.Length - 1) {
          continueButton.Deactivate ();
          continueLabel.Deactivate ();
          lockScreen.Deactivate();
          // Thanks to this flag, the hider is shown only on the first last step reached during
          // this component's lifetime.
          if(wasHiderActivate == false) {
            MentorHider.SetActive(true);
            wasHiderActivate = true;
          }
        } 
        else {
          continueButton.Activate ();
          continueLabel.Activate ();
          lockScreen.Activate();
        }
      }
      mentorLeftRightController.SetActualInformation();
    }

    /// <summary>
    /// The left mentor is chosen before ShowMentor. If the panel is already active, ShowMentor
    /// returns early and does not call the left/right controller's ShowMentor again.
    /// </summary>
    public void ShowLeftMentors() {
      Debug.Log("<<< show action");
      mentorLeftRightController.ShowLeftMentor();
      ShowMentor ();
    }

    public void ShowRightMentors() {
      Debug.Log("<<< show action");
      mentorLeftRightController.ShowRightMentor();
      ShowMentor ();
    }  
  }
}
