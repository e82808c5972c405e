/*
 * Shows LogItem entries as a drag-and-fling scrolling list. PreRender measures one entry, then
 * draws every entry once into a tall off-screen bitmap, and OnPaint copies only the window that
 * starts at slidingY. A left-button drag moves slidingY directly and keeps the last step as
 * velocity. After release, the timer adds that velocity each tick and applies friction every fifth
 * tick until it reaches zero. Start must be called first, because itemHeight stays 0 until
 * PreRender runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace zalreTor
{
    public class FlickPanel : Panel
    {
        public int itemHeight { get; set; }

        private bool drag = false;
        private int oldX;
        private int oldY;
        /// <summary>
        /// Pixels added to slidingY per timer tick; positive values scroll toward later entries.
        /// </summary>
        private int veloc = 0;
        /// <summary>
        /// Top of the visible window in bitmap pixels, kept between 0 and TestList.Count *
        /// itemHeight - ClientHeight.
        /// </summary>
        private int slidingY = 0;
        public int ClientHeight { get; set; }
        public int ClientWidth { get; set; }
        Bitmap tempBitmap = new Bitmap(200, 200, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
        private Timer tmrRefresh = new Timer();
        volatile int timerCount = 0;
        /// <summary>
        /// Velocity moves toward zero by Friction * 5, which is 10 pixels, on every fifth tick.
        /// </summary>
        private int Friction = 2;
        public List<LogItem> TestList { get; set; }
        Bitmap theBitmap;
        private Font Item1 { get; set; }

        private Font Item2 { get; set; }

        private Font Item3 { get; set; }

        public SizeF ItemSize1;
        public SizeF ItemSize2;
        public SizeF ItemSize3;


        public FlickPanel(int height, int width)
            : base()
        {
            Item1 = new Font("Tahoma", 10, FontStyle.Bold);
            Item2 = new Font("Tahoma", 9, FontStyle.Regular);
            Item3 = new Font("Tahoma", 8, FontStyle.Regular);
            ClientHeight = height;
            ClientWidth = width;
            TestList = new List<LogItem>();
            // Fills the list with 90 entries, each with today's date first and a numbered second
            // line.
            for (int a = 0; a < 90; a++)
            {
                TestList.Add(new LogItem(DateTime.Today.ToShortDateString(), "Test " + a.ToString(), "Another Test"));
            }
            tmrRefresh.Tick += new EventHandler(tmrRefrsh_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tmrRefresh.Dispose();
                tempBitmap.Dispose();
                if (theBitmap != null)
                { theBitmap.Dispose(); }
                Item1.Dispose();
                Item2.Dispose();
                Item3.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Skipping the background erase leaves OnPaint's bitmap copy as the only drawing, so the
        /// panel does not flash between erase and draw.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Do nothing
        }

        public void Start()
        {
            PreRender();
            tmrRefresh.Enabled = true;
        }

        /// <summary>
        /// Each tick advances the position, and every fifth tick also applies friction, so a fling
        /// keeps each speed for five steps. The panel repaints only when ScreenUpdateTick reports
        /// movement.
        /// </summary>
        public void tmrRefrsh_Tick(object sender, EventArgs e)
        {
            bool needsRefresh = ScreenUpdateTick();
            timerCount++;
            if (timerCount % 5 == 0)
            {
                timerCount = 0;
                VelocUpdateTick();
            }
            if (needsRefresh)
            {
                this.Refresh();
            }


        }


        protected override void OnMouseMove(MouseEventArgs e)
        {

            // Scrolls only when the entries are taller than the panel and the left button is held;
            // before PreRender itemHeight is 0, so nothing moves.
            if (((TestList.Count * itemHeight) > ClientHeight) && (e.Button == MouseButtons.Left))
            {
                // Moving the pointer up gives positive velocity: oldY 120 to e.Y 100 gives veloc
                // 20 and moves the window 20 pixels further down the list. The last value stays
                // after mouse-up and becomes the fling speed.
                veloc = oldY - e.Y;
                slidingY += veloc;

                if (slidingY < 0)
                { slidingY = 0; }
                // Example: 90 entries of 61 pixels in a 300-pixel panel allow slidingY up to 5490
                // - 300 = 5190.
                if (slidingY > (TestList.Count * itemHeight) - ClientHeight)
                {
                    slidingY = (TestList.Count * itemHeight) - ClientHeight;
                }

                oldX = e.X;
                oldY = e.Y;
                veloc = CapVeloc(veloc);
                drag = true;

                this.Refresh();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            oldX = e.X;
            oldY = e.Y;

            veloc = 0;

            this.Refresh();

            base.OnMouseDown(e);
        }
        /// <summary>
        /// Clears only drag; veloc keeps the last step so ScreenUpdateTick carries the list on.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            drag = false;
            base.OnMouseUp(e);
        }

        public int CapVeloc(int v)
        {
            return v;
        }

        public bool ScreenUpdateTick()
        {
            // Uses the same clamp as OnMouseMove. It returns true only while there is velocity,
            // which avoids repainting when nothing moves. While the list is held, only the
            // pointer moves it.
            if (!drag && (TestList.Count * itemHeight) > ClientHeight)
            {
                slidingY += veloc;
                if (slidingY < 0)
                { slidingY = 0; }
                if (slidingY > (TestList.Count * itemHeight) - ClientHeight)
                {
                    slidingY = (TestList.Count * itemHeight) - ClientHeight;
                }
                if (veloc != 0)
                {
                    return true;
                }
                return false;

            }
            else
            { return false; }
        }

        /// <summary>
        /// Moves veloc 10 pixels toward zero and never past it: 25 becomes 15, then 5, then 0; -7
        /// becomes 0.
        /// </summary>
        public void VelocUpdateTick()
        {
            if (veloc < 0) //Sliding up
            {

                if (veloc + (Friction * 5) > 0)
                {
                    veloc = 0;
                }
                else
                {
                    veloc = veloc + (Friction * 5);
                }
            }

            if (veloc > 0) //Sliding down
            {
                if (veloc - (Friction * 5) < 0)
                {
                    veloc = 0;
                    return;
                }
                veloc = veloc - (Friction * 5);
            }


        }


        /// <summary>
        /// Needs at least one entry, since TestList[0] is measured, and gives every entry that same
        /// height. Example: line heights 17, 15 and 13 give 5 + 20 + 18 + 18 = 61.
        /// </summary>
        private void CalculateItemHeight()
        {
            Graphics tempGraphics = Graphics.FromImage(tempBitmap);
            itemHeight = 5;
            ItemSize1 = tempGraphics.MeasureString(TestList[0].Line1, Item1);
            itemHeight += (int)(ItemSize1.Height) + 3;

            ItemSize2 = tempGraphics.MeasureString(TestList[0].Line2, Item2);
            itemHeight += (int)(ItemSize2.Height) + 3;

            ItemSize3 = tempGraphics.MeasureString(TestList[0].Line3, Item3);
            itemHeight += (int)(ItemSize3.Height) + 5;
            tempGraphics.Dispose();
        }

        public void PreRender()
        {
            // Calculate the height of each item
            CalculateItemHeight();
            Pen customPen = new Pen(Color.FromArgb(80, 80, 80)); //Used for the log border box
            SolidBrush bgBrush, textBrush;
            bgBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
            textBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
            if (theBitmap != null)
            { theBitmap.Dispose(); }
            // The bitmap is at least ClientHeight tall, so OnPaint's source rectangle stays inside
            // it when the list is short.
            if ((TestList.Count * itemHeight) < ClientHeight)
            {
                theBitmap = new Bitmap(ClientWidth, ClientHeight, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            }
            else
            {
                theBitmap = new Bitmap(ClientWidth, TestList.Count * itemHeight, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            }

            Graphics gfx = Graphics.FromImage(theBitmap);
            gfx.FillRectangle(bgBrush, 0, slidingY, ClientWidth, theBitmap.Height);

            int itemY = 0; //Our loop will count the offset from the top of the control
            int firstLine = 0; //Lines 1, 2, and 3 positions here
            foreach (LogItem li in TestList)
            {
                // Starting at x = -1 with width ClientWidth + 1 puts both vertical edges outside
                // the bitmap, so only horizontal separators show.
                gfx.DrawRectangle(customPen, new Rectangle(-1, itemY, ClientWidth + 1, itemHeight));

                // Text offsets repeat those in CalculateItemHeight: the first line sits 5 pixels
                // below the entry top, and each later line sits below the previous line's height
                // plus 3.
                gfx.DrawString(li.Line1, Item1, textBrush, 10, firstLine + 5);
                firstLine += (5 + (int)(ItemSize1.Height) + 3);
                gfx.DrawString(li.Line2, Item2, textBrush, 10, firstLine);
                firstLine += (int)(ItemSize2.Height) + 3;
                gfx.DrawString(li.Line3, Item3, textBrush, 10, firstLine);
                itemY = itemY + itemHeight;
                firstLine = itemY;

            }

            customPen.Dispose();
            textBrush.Dispose();
            bgBrush.Dispose();

        }

        /// <summary>
        /// Copies the ClientWidth by ClientHeight strip that begins at slidingY in the bitmap to
        /// the top of the panel; nothing is drawn before PreRender.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (theBitmap != null)
            {
                e.Graphics.SetClip(new Rectangle(0, 0,
                    ClientWidth, ClientHeight));
                e.Graphics.DrawImage(theBitmap, new Rectangle(0, 0,
                    ClientWidth, ClientHeight), new Rectangle(0, slidingY, ClientWidth, ClientHeight),
                        GraphicsUnit.Pixel);
            }

        }


    }
}
