using System;

namespace OskKeyboard
{
    /// <summary>Carries the new Checked value of a GradientButton.</summary>
    public class CheckChangedEventArgs : EventArgs
    {
        public CheckChangedEventArgs(bool isChecked)
        {
            this.IsChecked = isChecked;
        }

        public bool IsChecked { get; }
    }
}
