/*
 * Checks that a QuoteMainContainer docked Fill in a shown form is parented to the form and takes
 * its client size. It also checks that the container sets Data.FormPageLoadAction, accepts a
 * Customize page load, returns its own window handle from GetHandle and reports IsDisposed after
 * Dispose.
 */
using System.Windows.Forms;
using CalroVel.Common;
using CalroVel.WinFormQuote;
using PublicLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class QuoteMainContainerTests
    {
        [Fact]
        public void ContainerDocksInHostWindowAndRegistersPageLoad()
        {
            using (Form form = new Form())
            {
                QuoteMainContainer container = new QuoteMainContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                form.Show();
                Assert.Same(form, container.Parent);
                Assert.Equal(form.ClientSize, container.Size);
                Assert.NotNull(Data.FormPageLoadAction);
                // The registered action is invoked while the container is alive, so a page load of
                // this type must not throw.
                Data.FormPageLoadAction(FormType.Customize);
                Assert.Equal(container.Handle, container.GetHandle());
                container.Dispose();
                Assert.True(container.IsDisposed);
            }
        }
    }
}
