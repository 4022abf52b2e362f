using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace GetLyrics {
    public class KList {
        Bitmap theBitmap;
        Bitmap selectionBitmap;
        String title;

        public int itemHeight = 40;
        public int titleHeight = 30;

        int width;
        int height;
        int x;
        int y;
        int oldX, oldY;
        public int slidingY;
        public int selection;
        public int select;
        int oldSelection = -1;
        public int veloc;
        public bool drag;
        public ArrayList kitems;

        System.Drawing.Bitmap selectImg;

        public KList(int x, int y, int width, int height, String title) {
            kitems = new ArrayList();
            this.width = width;
            this.height = height;
            this.x = x;
            this.y = y;
            this.title = title;

            try {
                this.selectImg = new Bitmap(UIResource.select);
            } catch {}
            
            selectionBitmap = new Bitmap(width, itemHeight);
        }

        public void addItem(KItem item) {
            kitems.Add(item);
        }

        public void PreRender() {
            // The strip holds every item stacked at itemHeight each, e.g. 12 items at 40 px give a
            // 480 px tall bitmap; zero items make a zero-height size, which Bitmap rejects.
            // An empty list is given one row instead.
            if (this.theBitmap != null) {
                this.theBitmap.Dispose();
            }
            this.theBitmap = new Bitmap(width, Math.Max(kitems.Count, 1) * itemHeight);

            Graphics g = Graphics.FromImage(this.theBitmap);

            SolidBrush blackBrush = new SolidBrush(Color.Black);
            g.FillRectangle(blackBrush, 0, 0, width, kitems.Count * itemHeight);
            blackBrush.Dispose();

            Pen whitePen = new Pen(Color.White);
            SolidBrush whiteBrush = new SolidBrush(Color.White);
            Font font = new Font("Arial", 10, FontStyle.Bold);

            int sum = 0;
            foreach (KItem ki in kitems) {
                g.DrawRectangle(whitePen, new Rectangle(-1, sum, width + 1, itemHeight));
                g.DrawString(ki.text, font, whiteBrush, new RectangleF(0, sum + 10, width, itemHeight));
                sum += itemHeight;
            }

            whitePen.Dispose();
            whiteBrush.Dispose();
            font.Dispose();
            g.Dispose();
        }

        public void MouseDoubleClick() {
            // Uses the last MouseDown position, so the double-click picks the row under the first
            // press; content offset is oldY - y + slidingY, divided by row height.
            // A press above the list or below the last row leaves the selection where it was.
            int row = (oldY + slidingY - y) / itemHeight;
            if (oldY >= y && row < kitems.Count) {
                this.selection = row;
            }
        }

        public void MouseUp(MouseEventArgs e) {
            drag = false;
        }

        public bool MouseDown(MouseEventArgs e) {
            oldX = e.X;
            oldY = e.Y;

            // A press during a drag or while momentum is still running only stops the scroll and
            // does not change the selection.
            // Nor does a press above the list or below the last row.
            int row = (e.Y + slidingY - y) / itemHeight;
            if (!drag && veloc == 0 && e.Y >= y && row < kitems.Count) {
                this.oldSelection = selection;
                selection = row;
            }

            veloc = 0;
            return true;
        }

        public int getcurrent() {
            return selection;
        }

        public void safeexit() {
            theBitmap.Dispose();
            selectionBitmap.Dispose();
        }

        public void MouseMove(MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                // Half the finger delta is kept as velocity, and slidingY moves by the whole delta.
                veloc = (oldY - e.Y) / 2;
                slidingY += oldY - e.Y;

                // Keeps the last window flush with the bottom of the strip.
                if (slidingY > (kitems.Count * itemHeight) - height) {
                    slidingY = (kitems.Count * itemHeight) - height;
                }
                if (slidingY < 0) {
                    slidingY = 0;
                }

                oldX = e.X;
                oldY = e.Y;

                // Capping after the move lets the drag itself track the finger, while only the
                // momentum passed on to ScreenUpdateTick is limited to 15 px per tick.
                veloc = CapVeloc(veloc);
                drag = true;
            }
        }

        public int CapVeloc(int v) {
            if (v < -15) {
                return -15;
            } else if (v > 15) {
                return 15;
            }
            return v;
        }

        public bool ScreenUpdateTick() {
            slidingY += veloc;

            if (slidingY > (kitems.Count * itemHeight) - height) {
                slidingY = (kitems.Count * itemHeight) - height;
            }
            if (slidingY < 0) {
                slidingY = 0;
            }

            // True while momentum remains, telling the caller a repaint is due.
            return veloc != 0;
        }

        public bool VelocUpdateTick() {
            if (veloc < 0) {
                // Velocity decays by one per tick toward zero, so a release at 15 glides for 15
                // more ticks.
                veloc++;
            }
            if (veloc > 0) {
                veloc--;
            }
            return false;
        }

        public void RenderSelection() {
            Graphics g = Graphics.FromImage(selectionBitmap);

            KItem ki = (KItem)kitems[selection];

            if (selectImg != null) {
                g.DrawImage(selectImg, 0, 0);
            }
            else {
                g.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle(0, 0, width, itemHeight));
            }
            Font font = new Font("Arial", 10, FontStyle.Bold);
            SolidBrush fontBrush = new SolidBrush(Color.White);

            g.DrawString(ki.text, font, fontBrush, new RectangleF(0, 10, width, itemHeight));

            font.Dispose();
            fontBrush.Dispose();
            g.Dispose();
        }
        public void Render(Graphics g) {
            int holderY = 0;
            g.SetClip(new Rectangle(x, y, width, height));
            g.DrawImage(theBitmap, new Rectangle(x, y, width, height), new Rectangle(0, slidingY, width, height), GraphicsUnit.Pixel);

            holderY = y + ((itemHeight * selection) - slidingY);

            // The highlight bitmap is redrawn only when the selection has moved away from the one
            // saved at MouseDown.
            // None is saved before the first press, and an empty list has no row to draw.
            if (this.selection != this.oldSelection && this.selection < kitems.Count) {
                this.RenderSelection();
            }

            if (this.select >= 0 && holderY <= y + height) {
                g.DrawImage(this.selectionBitmap, new Rectangle(x, holderY, width, itemHeight), new Rectangle(0, 0, width, itemHeight), GraphicsUnit.Pixel);
            }
        }
    }
}
