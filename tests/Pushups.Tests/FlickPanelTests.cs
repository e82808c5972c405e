/*
 * Drives FlickPanel through a test subclass that feeds it mouse events, timer ticks and paint
 * calls, then reads its private scroll offset and velocity by reflection. Each test calls Start
 * before doing anything else. The checks cover stopping at both ends of the list, a released drag
 * gliding to rest, a held drag not gliding, and painting from the panel's own origin.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using zalreTor;

namespace Pushups.Tests
{
    public class FlickPanelTests
    {
        /// <summary>
        /// A FlickPanel that a test can drag.
        /// </summary>
        class DraggedPanel : FlickPanel
        {
            public DraggedPanel() : base(300, 200)
            {
            }

            /// <summary>
            /// Hold followed by a left-button release at toY, so the panel sees a full press, move
            /// and release.
            /// </summary>
            public void Drag(int fromY, int toY)
            {
                Hold(fromY, toY);
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 10, toY, 0));
            }

            /// <summary>
            /// Drags without letting go.
            /// </summary>
            public void Hold(int fromY, int toY)
            {
                // X stays at 10 for every event, so each drag is purely vertical.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, fromY, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 10, toY, 0));
            }

            public void PaintOn(Graphics g)
            {
                OnPaint(new PaintEventArgs(g, ClientRectangle));
            }

            public int Private(string name)
            {
                // Reads a non-public int field declared on FlickPanel itself, so the name must
                // match a field of that class and its value must be an int or the cast throws.
                return (int)typeof(FlickPanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            }
        }

        [Fact]
        public void DragPastEitherEndStopsAtTheEnd()
        {
            using (DraggedPanel panel = new DraggedPanel())
            {
                panel.Start();
                // The largest offset is the height of all items minus the visible height. For
                // example, 20 items of 30 px in a 200 px client give 400.
                int end = panel.TestList.Count * panel.itemHeight - panel.ClientHeight;

                // A drag far beyond either end leaves the offset at end, and then at 0.
                panel.Drag(250, -100000);
                Assert.Equal(end, panel.Private("slidingY"));

                panel.Drag(0, 100000);
                Assert.Equal(0, panel.Private("slidingY"));
            }
        }

        [Fact]
        public void GlideSlowsToAStop()
        {
            using (DraggedPanel panel = new DraggedPanel())
            {
                panel.Start();

                // This drags the list 30 px up and releases it. After 20 ticks the velocity has
                // reached zero and the offset is past the 30 px dragged, so the release carried
                // the list further.
                panel.Drag(250, 220);
                for (int tick = 0; tick < 20; tick++)
                    panel.tmrRefrsh_Tick(null, null);

                Assert.Equal(0, panel.Private("veloc"));
                int stopped = panel.Private("slidingY");
                Assert.True(stopped > 30);
                // Once the list has stopped, a screen update reports nothing to do and leaves the
                // offset where it was.
                Assert.False(panel.ScreenUpdateTick());
                Assert.Equal(stopped, panel.Private("slidingY"));
            }
        }

        [Fact]
        public void HeldStillAfterADragTheListStays()
        {
            using (DraggedPanel panel = new DraggedPanel())
            {
                panel.Start();

                // With no release, the ticks must leave the offset where the drag put it.
                panel.Hold(250, 220);
                int held = panel.Private("slidingY");
                for (int tick = 0; tick < 3; tick++)
                    panel.tmrRefrsh_Tick(null, null);

                Assert.Equal(held, panel.Private("slidingY"));
            }
        }

        [Fact]
        public void PaintsFromItsOwnCornerWhereverItStands()
        {
            using (DraggedPanel panel = new DraggedPanel())
            using (Bitmap screen = new Bitmap(200, 300))
            using (Graphics g = Graphics.FromImage(screen))
            {
                // The panel stands at (40,60) but paints into a bitmap. Pixel (5,20) lies left of
                // that offset, so it turns white only if painting starts from the panel's own
                // corner; otherwise the red fill would remain.
                panel.Location = new Point(40, 60);
                panel.Start();
                g.Clear(Color.Red);

                panel.PaintOn(g);

                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(5, 20).ToArgb());
            }
        }
    }
}
