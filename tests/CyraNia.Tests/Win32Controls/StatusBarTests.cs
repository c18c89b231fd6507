using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using StatusBar = CyraNia.Win32.Controls.StatusBar;
using Xunit;

namespace CyraNia.Tests.Win32Controls
{
    public class StatusBarTests
    {
        private static List<string> Listen(StatusBar bar)
        {
            var raised = new List<string>();
            bar.NavigationChanged += (request, page) => raised.Add(request + ":" + page);
            return raised;
        }

        [Fact]
        public void NextAndPreviousButtons_RaiseNavigationChanged()
        {
            using (var form = new Form())
            {
                var bar = new StatusBar();
                form.Controls.Add(bar);
                form.Show();
                var raised = Listen(bar);

                ((Button)bar.Controls.Find("btnNextPage", true)[0]).PerformClick();
                ((Button)bar.Controls.Find("btnPreviousPage", true)[0]).PerformClick();

                Assert.Equal(new[] { "NextPage:", "PreviousPage:" }, raised);
            }
        }

        [Fact]
        public void TypedPage_RaisesZeroBasedPageOnEnterOnly_AndNothingWhenEmpty()
        {
            using (var bar = new StatusBar())
            {
                var raised = Listen(bar);
                var editor = (TextBox)bar.Controls.Find("PageBoxEditor", true)[0];
                MethodInfo keyDown = typeof(StatusBar).GetMethod("pgValue_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);

                editor.Text = "3";
                keyDown.Invoke(bar, new object[] { editor, new KeyEventArgs(Keys.D3) });
                keyDown.Invoke(bar, new object[] { editor, new KeyEventArgs(Keys.Return) });
                editor.Text = string.Empty;
                keyDown.Invoke(bar, new object[] { editor, new KeyEventArgs(Keys.Return) });

                Assert.Equal(new[] { "Page:2" }, raised);
            }
        }

        [Fact]
        public void PageBox_TakesDigitsOnly_AndRejectsALetterAboveCode255()
        {
            using (var bar = new StatusBar())
            {
                var editor = (TextBox)bar.Controls.Find("PageBoxEditor", true)[0];
                MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                var digit = new KeyPressEventArgs('7');
                var cyrillic = new KeyPressEventArgs('\u0416');

                keyPress.Invoke(editor, new object[] { digit });
                keyPress.Invoke(editor, new object[] { cyrillic });

                Assert.False(digit.Handled);
                Assert.True(cyrillic.Handled);
            }
        }
    }
}
