using System.Linq;
using bririlin.unity.ui;
using Xunit;

namespace Tests
{
	[Collection("game")]
	public class GraphicsTests
	{
		const int BLACK = unchecked((int)0xFF000000);
		const int RED = unchecked((int)0xFFFF0000);
		const int BLUE = unchecked((int)0xFF0000FF);

		static Image Blank(out Graphics g, int size = 10)
		{
			Image img = Image.CreateImage(size, size, Image.Format.RGB24, Image.Filter.Default);
			g = img.GetGraphics();
			g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
			Graphics.drawnTexts_.Clear();
			return img;
		}

		static int At(Image img, int x, int y)
		{
			return img.pixels_[y * img.width_ + x];
		}

		[Fact]
		public void FillCoversTheRectangleOnly()
		{
			Image img = Blank(out Graphics g);
			g.FillRect(2, 3, 4, 2);
			Assert.Equal(RED, At(img, 2, 3));
			Assert.Equal(RED, At(img, 5, 4));
			Assert.Equal(BLACK, At(img, 6, 4));
			Assert.Equal(BLACK, At(img, 2, 5));
		}

		[Fact]
		public void ClipCutsDrawingAndPopClipRestoresIt()
		{
			Image img = Blank(out Graphics g);
			g.SetClip(0, 0, 5, 5);
			g.ClipRect(3, 3, 5, 5, true);
			g.FillRect(0, 0, 10, 10);
			Assert.Equal(RED, At(img, 4, 4));
			Assert.Equal(BLACK, At(img, 2, 2));
			Assert.Equal(BLACK, At(img, 5, 5));
			g.PopClip();
			g.FillRect(0, 0, 10, 10);
			Assert.Equal(RED, At(img, 2, 2));
			Assert.Equal(BLACK, At(img, 5, 5));
		}

		[Fact]
		public void OriginMovesDrawing()
		{
			Image img = Blank(out Graphics g);
			g.SetOrigin(2, 3);
			g.FillRect(0, 0, 1, 1);
			Assert.Equal(RED, At(img, 2, 3));
			Assert.Equal(BLACK, At(img, 0, 0));
		}

		[Fact]
		public void FlippedBlitMirrorsTheSourceRectangle()
		{
			Image src = Image.CreateImage(3, 1);
			src.pixels_[1] = RED;
			src.pixels_[2] = BLUE;
			Image img = Blank(out Graphics g);
			g.SetFlipMode(1);
			g.DrawImage(src, 4, 4, 1, 0, 2, 1);
			Assert.Equal(BLUE, At(img, 4, 4));
			Assert.Equal(RED, At(img, 5, 4));
			Assert.Equal(BLACK, At(img, 6, 4));
		}

		[Fact]
		public void TextLayoutWrapsToTheWidth()
		{
			Blank(out Graphics g, 240);
			TextLayout.Draw(g, "ワラップてすと", 1, 2, 36, 100, Graphics.GetColorOfRGB(1, 2, 3), 4);
			var lines = Graphics.drawnTexts_.Where(t => "ワラップてすと".Contains(t.text)).ToList();
			Assert.Equal(new[] { "ワラッ", "プてす", "と" }, lines.Select(t => t.text));
			Assert.Equal(new[] { 2, 18, 34 }, lines.Select(t => t.y));
			Assert.All(lines, t => Assert.Equal(1, t.x));
			Assert.All(lines, t => Assert.Equal(0x010203, t.color));
		}

		[Fact]
		public void ColourTagsAreStrippedIntoColouredPieces()
		{
			Blank(out Graphics g, 240);
			g.SetOrigin(1, 0);
			g.DrawString2("tagA<co=00ff00>tagB</co><co=1,2,3>tagC</co>", 10, 5);
			var pieces = Graphics.drawnTexts_.Where(t => t.text.StartsWith("tag")).ToList();
			Assert.Equal(new[] { "tagA", "tagB", "tagC" }, pieces.Select(t => t.text));
			Assert.Equal(new[] { 11, 35, 59 }, pieces.Select(t => t.x));
			Assert.Equal(new[] { 0xFF0000, 0x00FF00, 0x010203 }, pieces.Select(t => t.color));
		}
	}
}
