/*
 * xUnit tests that drive KList through the same calls a host form makes, then check its state and
 * the pixels Render draws. Each list sits at y = 30, so an offset inside the list is the screen y
 * minus 30. Rows are 40 pixels tall.
 */
using System.Drawing;
using System.Windows.Forms;
using GetLyrics;
using Xunit;

public class KListTests {
    // A 240 x 200 list at y = 30, as a host form would place it under a title.
    static KList Make(int count) {
        KList list = new KList(0, 30, 240, 200, "Songs");
        for (int i = 0; i < count; i++) {
            list.addItem(new KItem("Song " + i));
        }
        list.PreRender();
        return list;
    }

    static MouseEventArgs At(int y, MouseButtons button = MouseButtons.Left) {
        return new MouseEventArgs(button, 1, 10, y, 0);
    }

    static Bitmap Draw(KList list) {
        // The bitmap is 230 pixels tall so that it holds the list's 30-pixel top offset plus its
        // 200-pixel height.
        Bitmap screen = new Bitmap(240, 230);
        using (Graphics g = Graphics.FromImage(screen)) {
            list.Render(g);
        }
        return screen;
    }

    [Fact]
    public void RenderDrawsTheRowsAndTheirSeparators() {
        Bitmap screen = Draw(Make(6));
        // Offset 40 is the border between rows 0 and 1, and offset 60 is the middle of row 1, so
        // these pixels check the separator and the row background.
        Assert.Equal(Color.White.ToArgb(), screen.GetPixel(200, 30 + 40).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(200, 30 + 60).ToArgb());
    }

    [Fact]
    public void PressSelectsTheRowUnderItAndRenderHighlightsIt() {
        KList list = Make(10);
        list.slidingY = 20;
        // Offset 75 plus the scroll of 20 is 95, and 95 / 40 = 2. The highlight is checked 5
        // pixels into row 2, which is drawn at 2 * 40 - 20 = 60.
        list.MouseDown(At(30 + 75));
        Assert.Equal(2, list.getcurrent());
        Assert.Equal(Color.FromArgb(40, 90, 160), Draw(list).GetPixel(200, 30 + 2 * 40 - 20 + 5));
        // 195 + 20 = 215, which gives row 5, a row only partly visible at the bottom.
        list.MouseDown(At(30 + 195));
        Assert.Equal(Color.FromArgb(40, 90, 160), Draw(list).GetPixel(200, 30 + 5 * 40 - 20 + 5));
    }

    [Fact]
    public void PressOrDoubleClickAboveTheListOrBelowTheLastRowKeepsTheSelection() {
        KList list = Make(3);
        list.MouseDown(At(30 + 50));
        // Three rows end at offset 120, so 150 lies below the last row, and y = 5 lies above the
        // list.
        list.MouseDown(At(30 + 150));
        list.MouseDoubleClick();
        Assert.Equal(1, list.getcurrent());
        list.MouseDown(At(5));
        list.MouseDoubleClick();
        Assert.Equal(1, list.getcurrent());
        Draw(list);
    }

    [Fact]
    public void DoubleClickPicksTheRowUnderTheLastPress() {
        KList list = Make(10);
        list.MouseDown(At(150));
        list.MouseMove(At(90));
        list.MouseUp(At(90));
        list.MouseDown(At(30 + 110));
        Assert.Equal(3, list.getcurrent());
        list.MouseDoubleClick();
        Assert.Equal(4, list.getcurrent());
    }

    [Fact]
    public void DragFollowsTheFingerAndStopsAtBothEnds() {
        KList list = Make(10);
        list.MouseDown(At(100));
        for (int y = 99; y >= 91; y--) {
            list.MouseMove(At(y));
        }
        Assert.Equal(9, list.slidingY);
        list.MouseMove(At(100, MouseButtons.None));
        Assert.Equal(9, list.slidingY);
        // Scrolling stops at the content height of 400 minus the view height of 200.
        list.MouseMove(At(-1000));
        Assert.Equal(10 * 40 - 200, list.slidingY);
        list.MouseMove(At(1000));
        Assert.Equal(0, list.slidingY);

        // Three rows take 120 pixels and fit in the view, so neither a drag nor a tick may scroll
        // it.
        KList shortList = Make(3);
        shortList.MouseDown(At(100));
        shortList.MouseMove(At(90));
        Assert.Equal(0, shortList.slidingY);
        shortList.ScreenUpdateTick();
        Assert.Equal(0, shortList.slidingY);
    }

    [Fact]
    public void FlingGlidesOnSlowsDownAndAPressStopsIt() {
        KList list = Make(20);
        list.MouseDown(At(150));
        list.MouseMove(At(90));
        list.MouseUp(At(90));
        Assert.True(list.ScreenUpdateTick());
        list.MouseDown(At(200));
        Assert.Equal(3, list.getcurrent());
        Assert.False(list.ScreenUpdateTick());

        list.MouseMove(At(140));
        list.MouseUp(At(140));
        int before = list.slidingY;
        while (list.ScreenUpdateTick()) {
            Assert.InRange(list.slidingY - before, 1, 15);
            before = list.slidingY;
            list.VelocUpdateTick();
        }
        // 75 is the first 60-pixel drag plus its one glide tick of 15. The second drag adds 60,
        // and 15 * 16 / 2 = 120 is a glide slowing from 15 pixels a tick to 1.
        Assert.Equal(75 + 60 + 15 * 16 / 2, list.slidingY);
    }

    [Fact]
    public void AnEmptyListDraws() {
        Draw(Make(0));
    }

    [Fact]
    public void SafeexitReleasesTheBitmaps() {
        KList list = Make(3);
        list.safeexit();
        // Render is expected to throw once safeexit has released the bitmaps.
        Assert.ThrowsAny<System.Exception>(() => Draw(list));
    }
}
