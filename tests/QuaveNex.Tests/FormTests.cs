/*
 * Drives two forms without user input. The service-root dialog is shown modally, and its Shown
 * handler reads the prefilled text, types a new value and clicks a button. The progress window is
 * fed job counts, and the test checks its labels and bar width. The assembly attribute makes xUnit
 * run every test in this assembly one after another.
 */
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaveNex.Tests
{
    public class FormTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Passing true makes Find search nested containers such as group boxes; indexing [0]
            // throws if no control has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// ShowDialog blocks until a button closes the form, so the typing and the click happen
        /// from the Shown handler on the UI thread; the text present before typing comes back
        /// through shown, and the closing DialogResult is returned.
        /// </summary>
        static DialogResult ShowAndPress(AQAPPINFO appInfo, string typed, string button, out string shown)
        {
            string seen = null;
            using (var form = new frmABNaM010(appInfo))
            {
                form.Shown += (s, e) =>
                {
                    var text = Find<TextBox>(form, "txtServiceRootName");
                    seen = text.Text;
                    text.Text = typed;
                    Find<Button>(form, button).PerformClick();
                };
                DialogResult result = form.ShowDialog();
                shown = seen;
                return result;
            }
        }

        [Fact]
        public void ServiceRootDialog_ShowsSavedRoot_OkStoresTypedRoot_CloseKeepsIt()
        {
            var appInfo = new AQAPPINFO { ServiceRoot = "http://127.0.0.1:1/saved" };

            // Closing with btnClose gives No and leaves ServiceRoot at the saved value even though
            // a different URL was typed.
            Assert.Equal(DialogResult.No, ShowAndPress(appInfo, "http://127.0.0.1:1/ignored", "btnClose", out string shown));
            Assert.Equal("http://127.0.0.1:1/saved", shown);
            Assert.Equal("http://127.0.0.1:1/saved", appInfo.ServiceRoot);

            // The dialog still opens with the saved root, and OK stores the typed root in appInfo.
            Assert.Equal(DialogResult.OK, ShowAndPress(appInfo, "http://127.0.0.1:2/typed", "btnOk", out shown));
            Assert.Equal("http://127.0.0.1:1/saved", shown);
            Assert.Equal("http://127.0.0.1:2/typed", appInfo.ServiceRoot);
        }

        [Fact]
        public void ProgressWindow_ShowsCountStatusAndFullBarAtTheEnd()
        {
            using (var form = new ABNaM020())
            {
                form.SetWorkingInit();
                var bar = Find<Panel>(form, "plnPrgValue");
                var max = Find<Panel>(form, "plnPrgMax");

                form.SetWorkingLog(4, 1, "a.txt", "UPDATED!");
                Assert.Equal("(1/4)", Find<Label>(form, "lblJobCount").Text);
                Assert.Equal("a.txt -------(UPDATED!)", Find<Label>(form, "lblJobTarget").Text);
                // After 1 of 4 jobs the bar is about a quarter of the max panel's width; the ±1
                // allows for rounding.
                Assert.InRange(bar.Width, max.Width / 4 - 1, max.Width / 4 + 1);

                form.SetWorkingLog(4, 4, "** ERROR **", "");
                Assert.Equal("(4/4)", Find<Label>(form, "lblJobCount").Text);
                Assert.Equal("** ERROR **", Find<Label>(form, "lblJobTarget").Text);
                // At the last job the bar fills the max panel minus four times its left padding,
                // and an empty status adds no "-------()" suffix to the target label.
                Assert.Equal(max.Width - max.Padding.Left * 4, bar.Width);
            }
        }
    }
}
