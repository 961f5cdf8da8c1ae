/*
 * Code-behind for a clock control: SetClockTime, an event handler, starts the hour, minute and
 * second animations at the current time's angle so each sweeps one full turn; button2_Click
 * navigates the embedded browser to a fixed address.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MyAddIn
{
    public partial class UserControl1 : System.Windows.Controls.UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
        }

        private void OnClick(object source, RoutedEventArgs e)
        {
        }

        private void SetClockTime(object source, RoutedEventArgs e)
        {
            DateTime dateTime = DateTime.Now;

            if (hourAnimation != null)
            {
                int nCurHr = dateTime.Hour;

                // Integer arithmetic throughout, e.g. 14:30 gives 14*360/12 = 420 plus 30/2 = 15,
                // so 435, then 615 after the half-turn offset.
                double dblHourAngle = nCurHr * 360 / 12 + dateTime.Minute / 2;
                dblHourAngle += 180;

                hourAnimation.From = dblHourAngle;
                hourAnimation.To = dblHourAngle + 360;
            }

            if (minuteAnimation != null)
            {
                int nCurMin = dateTime.Minute;

                // Six degrees per minute, e.g. minute 20 gives 120, then 300.
                double dblMinAngle = nCurMin * 360 / 60;
                dblMinAngle += 180;

                minuteAnimation.From = dblMinAngle;
                minuteAnimation.To = dblMinAngle + 360;
            }

            if (secondAnimation != null)
            {
                int nCurSec = dateTime.Second;
                double dblSecAngle = nCurSec * 360 / 60;
                dblSecAngle += 180;

                // The To value is From plus 360, so each cycle covers exactly one rotation.
                secondAnimation.From = dblSecAngle;
                secondAnimation.To = dblSecAngle + 360;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            wbSample.Navigate(new Uri("http://www.google.com"));
        }
    }
}
