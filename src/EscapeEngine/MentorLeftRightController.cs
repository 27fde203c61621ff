/*
 * Switches a mentor display between a left and a right panel, and keeps one flag for which side
 * was shown last. ShowLeftMentor and ShowRightMentor activate one panel, deactivate the other and
 * then call SetActualInformation, which syncs the continue button, the continue label and the text
 * between the two sides. HideMentor and ShowMentor toggle only the left panel, and ShowMentor acts
 * only while the left side is the active one.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorLeftRightController : MonoBehaviour 
    {
        [SerializeField]
        private GameObject leftMentor;
        [SerializeField]
        private UILabel leftMentorTextLabel;
        [SerializeField]
        private MentorContinueLabel leftContinueLabel;
        [SerializeField]
        private MentorContinueButton leftContinueButton;

        [SerializeField]
        private GameObject rightMentor;
        [SerializeField]
        private UILabel rightMentorTextLabel;
        [SerializeField]
        private MentorContinueLabel rightContinueLabel;
        [SerializeField]
        private MentorContinueButton rightContinueButton;

        private string currentText;
        /// <summary>
        /// Starts true, so ShowMentor does nothing until ShowLeftMentor has been called.
        /// </summary>
        private bool isRightMentorActive = true;

        public void ShowLeftMentor()
        {
            Debug.Log("Left called");

            if (leftMentor != null)
            {
                leftMentor.SetActive(true);
            }

            if (rightMentor != null)
            {
                rightMentor.SetActive(false);
            }

            isRightMentorActive = false;

            SetActualInformation();
        }

        public void ShowRightMentor()
        {
            Debug.Log("Right called");

            if (rightMentor != null)
            {
                rightMentor.SetActive(true);
            }

            if (leftMentor != null)
            {
                leftMentor.SetActive(false);
            }

            isRightMentorActive = true;

            SetActualInformation();
        }

        public void SetActualInformation()
        {
            // Text always flows from the right label to the left one. Unlike the panels, these
            // four references must be assigned, since they are used directly.
            rightContinueButton.SetSameValue(leftContinueButton);
            leftMentorTextLabel.text = rightMentorTextLabel.text;
            rightContinueLabel.SetSameValue(leftContinueLabel);
        }

        public void HideMentor()
        {
            leftMentor.SetActive(false);
        }

        public void ShowMentor()
        {
            if (!isRightMentorActive)
            {
                leftMentor.SetActive(true);
            }
        }
    }
}
