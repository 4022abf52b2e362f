/*
 * Builds a window from the command-line titles, hands each mouse event to its KList and repaints
 * after it, and drives the list from a 30 ms timer that repaints only when ScreenUpdateTick
 * returns true. On close the timer is stopped before safeexit, so no tick reaches the list after
 * its bitmaps are released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GetLyrics {
    // A window that hosts a KList: it hands the list its mouse events, ticks it and paints it.
    public class Example : Form {
        KList list = new KList(0, 0, 240, 200, "Example");
        Timer timer = new Timer();

        public Example(String[] titles) {
            ClientSize = new Size(240, 200);
            DoubleBuffered = true;
            foreach (String title in titles) {
                list.addItem(new KItem(title));
            }
            // Called once every item has been added, before any event or tick can reach the list.
            list.PreRender();

            MouseDown += (s, e) => { list.MouseDown(e); Invalidate(); };
            MouseMove += (s, e) => { list.MouseMove(e); Invalidate(); };
            MouseUp += (s, e) => { list.MouseUp(e); Invalidate(); };
            MouseDoubleClick += (s, e) => {
                list.MouseDoubleClick();
                // kitems is read only when getcurrent is below its count, so the title lookup
                // never indexes past the end.
                if (list.getcurrent() < list.kitems.Count) {
                    Text = ((KItem)list.kitems[list.getcurrent()]).text;
                }
                Invalidate();
            };

            timer.Interval = 30;
            timer.Tick += (s, e) => {
                if (list.ScreenUpdateTick()) {
                    Invalidate();
                }
                list.VelocUpdateTick();
            };
            timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e) {
            list.Render(e.Graphics);
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            timer.Stop();
            list.safeexit();
            base.OnFormClosed(e);
        }

        [STAThread]
        static void Main(String[] args) {
            Application.Run(new Example(args));
        }
    }
}
