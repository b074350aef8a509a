namespace Trial
{
    using System.Drawing;

    /// <summary>
    /// TrialMessage object stores display options for trial watermark to be printed on evaluation copy.
    /// </summary>
    internal class TrialMessage : TrialMessageBase
    {
        /// <summary>
        /// Creates a <code>TrialMessage</code> object with default settings
        /// <ul>
        /// <li>display frequency: 3</li>
        /// <li>message: OnBarcode Trial</li>
        /// <li>message font: Arial 12 Regular</li>
        /// <li>message color: Red</li>
        /// <li>message position: 0</li>
        /// </ul>
        /// </summary>
        public TrialMessage() 
        {
            this.isTrial(true);
            this.displayFrequency(3);
            this.messageContent("OnBarcode Trial");
            this.messageFontStyle(new Font("Arial", 12, FontStyle.Regular));
            this.messageColor(Color.Red);
            this.messagePosition(0);
        }
    }
}
