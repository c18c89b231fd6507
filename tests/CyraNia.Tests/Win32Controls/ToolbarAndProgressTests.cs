using System;
using System.Windows.Forms;
using CyraNia.Win32.Controls;
using Xunit;

namespace CyraNia.Tests.Win32Controls
{
    public class ToolbarAndProgressTests
    {
        [Fact]
        public void AnnotationsToolbar_NotesButtonRaisesAddNotesButtonClick()
        {
            using (var form = new Form())
            {
                var toolbar = new AnnotationsToolbar();
                form.Controls.Add(toolbar);
                form.Show();
                int clicks = 0;
                toolbar.AddNotesButtonClick += (sender, e) => clicks++;

                ((Button)toolbar.Controls.Find("addNotesButton", true)[0]).PerformClick();

                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void WorkProgress_ShowsValueAndTotal()
        {
            using (var progress = new WorkProgress { StartDetail = "Item ", MiddleDetail = " of ", MinValue = 0, MaxValue = 10 })
            {
                progress.SetWorkProgress(3, true);

                Assert.Equal("Item 3 of 10", progress.Controls.Find("lblDetail", true)[0].Text);
                Assert.True(progress.IsRunning);
            }
        }
    }
}
