/*
 * Sets the trial message text, font and red color in the constructor, so every encoder that PDF417
 * creates in ApplyEncoderSettings carries them.
 */
using System.Drawing;

namespace Trial {
    /// <summary>
    /// Trial version enforcement
    /// </summary>
    internal class TrialWatermark : TrialMessageBase {
        public TrialWatermark () {
            isTrial (true);
            displayFrequency (3);
            messageContent ("OnBarcode Trial");
            messageFontStyle ("Arial", 0f, FontStyle.Regular);
            messageColor (Color.Red);
            messagePosition (0);
        }
    }
}
