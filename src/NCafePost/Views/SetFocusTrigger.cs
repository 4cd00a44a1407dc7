/*
 * Trigger action that moves keyboard focus to its target control when fired.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace NCafePost.Views
{
    public class SetFocusTrigger : System.Windows.Interactivity.TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            // Without a bound target it only writes a debug line and returns.
            if (this.Target == null)
            {
                Debug.WriteLine("Target == null");
                return;
            }

            this.Target.Focus();
        }
    }
}
