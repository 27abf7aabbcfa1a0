using bririlin.unity.ui;

namespace form
{
public partial class SubForm : MyFormBase
{
    public override void Draw(bririlin.unity.ui.Graphics g)
    {
        base.Draw(g);
		int x = x_;
		int y = y_;
		if ((view_.GetGameWidth() > 240) || (view_.GetGameHeight() > 240))
		{
			bririlin.unity.form.FormBase bottomForm = formMan_.GetForm(0);
			int bottomFormId = bottomForm.GetId();
			if (!(((bottomFormId == main.AppData.FORMID_ROOM) || (bottomFormId == main.AppData.FORMID_RACE)) && IsMenu()))
			{
				// Centres the 240-pixel area; e.g. width 480 adds (480-240)/2 = 120. Skipped when
				// the bottom form's id is 2 or 3 with a menu open.
				x += (view_.GetGameWidth() - 240) / 2;
				y += (view_.GetGameHeight() - 240) / 2;
			}
		}
		g.SetOrigin(x, y);
		int dsize = g.GetFont(null).GetSize();
		try
		{
			DrawCommonWindows(g);
		}
		finally
		{
			// In finally so origin and font size are restored even if DrawCommonWindows throws.
			g.SetOrigin(0, 0);
			main.Lib.SetFontSize(g, g.GetFont(null), dsize);
		}
	}
}
}
