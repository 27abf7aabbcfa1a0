/*
 * Drawing and utility helpers on the shared AppData object: rounded and bevelled rectangles,
 * sprite drawing from Seb frames, character and vehicle figures built from head, body and colored
 * image parts, resident images, scroll bars, a queue of animated popup messages, and event script
 * execution. Most Seb-based draws call GetSprites(frame) and read each row by column: 1 picks the
 * image, 2–3 and 4–5 give the source cell's position and size, 6–7 the offset from the draw point,
 * and, where used, 8–9 per-sprite flip bits. Popup messages live in popupMessages_ as object
 * triples. AddPopupMessage creates them, UpdatePopupMessage advances them once per tick, and
 * DrawPopupMessage stacks them upward from a bottom edge. ExecuteScript runs commands in order and
 * parks the rest of a script in a DelayEvent when command 5 asks to wait or a command returns a
 * SubForm.
 */
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace main {

/**
 * アプリケーション共通ゲームデータとゲーム処理ユーティリティのクラス
 */
public partial class AppData {

    /**
     * 矩形を描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param w 矩形の幅
     * @param h 矩形の高さ
     * @param r 矩形の丸みの半径
     */
    public void FillArcRect(Graphics g, int x, int y, int w, int h, int r) {
        // The shape is split into four edge bands r thick, a center block, and four quarter arcs
        // of diameter 2r in the corner boxes, so together they cover the rectangle without its
        // square corners. For w = 40, h = 20 and r = 5, the center is 30x10 at (x+5, y+5) and each
        // arc sits in a 10x10 corner box.
        int d = r * 2; // r*2の値は使用に多い
        g.FillRect(x, y + r, r, h - d);     // 左
        g.FillRect(x + w - r, y + r, r, h - d); // 右
        g.FillRect(x + r, y, w - d, r);     // 上
        g.FillRect(x + r, y + h - r, w - d, r); // 下
       	g.FillRect(x + r, y + r, w - d, h - d); // 中央
        g.FillArc(x, y, r * 2, r * 2, 90, 90);                   // 左上
        g.FillArc(x, y + h - r * 2, r * 2, r * 2, 180, 90);      // 左下
        g.FillArc(x + w - r * 2, y, r * 2, r * 2, 0, 90);        // 右上
        g.FillArc(x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270, 90); // 右下
    }

    /**
     * 矩形を色で描画塗りつぶし
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param w 矩形の幅
     * @param h 矩形の高さ
     * @param r 矩形の丸みの半径
     * @param r0 z-indexが最も手前
     * @param g0 
     * @param b0 
     * @param r1 z-indexが最も背面
     * @param g1 
     * @param b1 
     */
    public void DrawFillArcRect(Graphics g, int x, int y, int w, int h, int r,
            int r0, int g0, int b0, int r1, int g1, int b1) {
        // The fill is inset one pixel on each side and drawn first. The outline in the second
        // color is drawn afterwards over the box reduced by one, so where the two meet the second
        // color ends up on top.
        g.SetColor(Graphics.GetColorOfRGB(r0, g0, b0));
        FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
        g.SetColor(Graphics.GetColorOfRGB(r1, g1, b1));
        DrawArcRect(g, x, y, w - 1, h - 1, r);
    }
    
    /**
     * 矩形を色で描画塗りつぶし
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param w 矩形の幅
     * @param h 矩形の高さ
     * @param r 矩形の丸みの半径
     * @param color1 z-indexが最も手前
     * @param color2 z-indexが最も背面
     */
    public void DrawFillArcRect(Graphics g, int x, int y, int w, int h, int r,
            int color1, int color2) {
        // This uses the same two-pass drawing as the RGB overload, but it takes ready-made color
        // values for SetColor.
        g.SetColor(color1);
        FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
        g.SetColor(color2);
        DrawArcRect(g, x, y, w - 1, h - 1, r);
    }

    /** 
     * 3Dの箱を描画
     * @param g 描画先グラフィックス
     * @param offset_x 開始X座標
     * @param offset_y 開始Y座標
     * @param width 横方向の幅
     * @param height 縦方向の幅
     * @param colors 表示用配列
     */
    public void Draw3DBox(Graphics g, int offset_x, int offset_y, int width, int height,int[][] colors) {
        // colors must hold at least four RGB rows of three entries each: row 0 is the outer
        // rectangle, row 2 the top and left inner edge, row 3 the bottom and right inner edge, and
        // row 1 the body. For a 10x10 box, the inner edge lines run from offset 1 to 8 and the
        // body fills the 6x6 square starting at offset 2.
        int x = offset_x;
        int y = offset_y;
        int w = width;
        int h = height;
        
        // 外枠
        g.SetColor(Graphics.GetColorOfRGB(colors[0][0], colors[0][1], colors[0][2]));
        g.DrawRect(x, y, w - 1, h - 1);
        
        int fillX = offset_x+1;
        int fillY = offset_y+1;
        int fillW = width-2;
        int fillH = height-2;
        
        g.SetColor(Graphics.GetColorOfRGB(colors[2][0], colors[2][1], colors[2][2]));
        // The top and left lines share colors[2]. The left line starts one row below the top line
        // and stops above the bottom line, so each corner pixel is drawn once.
        g.DrawLine(fillX, fillY, fillX+fillW-1, fillY, 1);
        g.DrawLine(fillX, fillY+1, fillX, fillY+fillH-2, 1);
        
        g.SetColor(Graphics.GetColorOfRGB(colors[3][0], colors[3][1], colors[3][2]));
        // The bottom and right lines use colors[3]. The right line stops one row above the bottom
        // line, so the lower-right corner pixel belongs to the bottom line.
        g.DrawLine(fillX, fillY+fillH-1, fillX+fillW-1, fillY+fillH-1, 1);
        g.DrawLine(fillX+fillW-1, fillY+1, fillX+fillW-1, fillY+fillH-2, 1);
      
        // 四角の開始座標
        int frameX = offset_x+2;
        int frameY = offset_y+2;
        int frameW = width-4;
        int frameH = height-4;
        
        // ボディー
        g.SetColor(Graphics.GetColorOfRGB(colors[1][0], colors[1][1], colors[1][2]));
        // The body is filled last and inside both bevel rings, so it does not cover them.
        g.FillRect(frameX, frameY, frameW, frameH);
    }

    /**
     * 指定した画面がスタックの一番上にある場合はtrue
     * @param formBase 
     * @return 指定した画面がスタックの一番上にある場合はtrue
     */
    public bool IsTopForm(FormBase formBase) {
        // Casting both sides to object forces a reference comparison, so no == overload on the
        // form types can change the result. A null formBase gives true only when there is no top
        // form.
        form.FormManager manager = form.FormManager.GetInstance();
        return (object)formBase == (object)manager.GetTopForm();
    }
    /**
     * シーブデータを描画する
     * プログレスバー用
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb 
     * @param imgs
     * @param frame
     * @param w1000
     * @param h1000
     * @return
     */
    public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs,
            int frame, int w1000, int h1000) {
        // Passing -1 for both maximums makes the full overload use each sprite's own cell size
        // from columns 4 and 5.
        return DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, -1, -1);
    }

    /**
     * シーブデータを描画する
     * @param g			描画先グラフィックス
     * @param x			描画X座標
     * @param y			描画Y座標
     * @param seb		seb
     * @param imgs		seb用image
     * @param frame		フレーム
     * @param w1000		width　（パラメータ0～1000）
     * @param h1000		height　（パラメータ0～1000）
     * @param maxWidth	最大width
     * @param maxHeight	最大height
     * @return
     */
    public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs,
            int frame, int w1000, int h1000, int maxWidth, int maxHeight) {
        // right starts at x, so the call returns x when nothing is drawn. Otherwise it returns the
        // furthest right edge reached by any scaled sprite, which lets a caller place something
        // after a partly filled bar.
        int right = x;

        // Both fractions are clamped to the 0–1000 range, and a zero in either axis draws nothing.
        w1000 = Clamp(w1000, 0, 1000);
        h1000 = Clamp(h1000, 0, 1000);
        if (w1000 <= 0 || h1000 <= 0) {
            return right;
        }
        int[][] sprites = seb.GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            // Rows with a negative image index are skipped.
            if (sprites[i][1] < 0) {
                continue;
            }
            // A maxWidth or maxHeight of -1 means the sprite's own cell width or height is used;
            // any other value replaces it for every sprite of the frame.
            int w = maxWidth;
            int h = maxHeight;
            if (w == -1) {
                w = sprites[i][4];
            }
            if (h == -1) {
                h = sprites[i][5];
            }
            Image img = imgs[sprites[i][1]];
            // The scaled size is (size - 1) * fraction / 1000 plus one, so any non-zero fraction
            // shows at least one pixel. For a 50-wide cell at w1000 = 500, 49 * 500 / 1000 = 24,
            // plus 1 gives 25; at 1000 it gives the full 50.
            int sw = (w - 1) * w1000 / 1000;
            int sh = (h - 1) * h1000 / 1000;
            if (w1000 > 0) {
                sw += 1;
            }
            if (h1000 > 0) {
                sh += 1;
            }
            // sw and sh are passed where the other overloads pass columns 4 and 5, so the cell is
            // drawn from its source position at the reduced size.
            g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2], sprites[i][3], sw, sh);
            
            // The reported edge uses w * w1000 / 1000 without the minus-one step, so the 50-wide
            // cell at 500 adds 25 to the sprite's left edge.
            int r = x + sprites[i][6] + w * w1000 / 1000;
            if (right < r) {
                right = r;
            }
        }
        return right;
    }

    /**
     * シーブデータを描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb
     * @param imgs seb用image
     * @param frame フレーム
     * @param ucnt ucnt分描画
     */
    public void DrawSebU(Graphics g, int x, int y, Seb seb, Image[] imgs,
            int frame, int ucnt) {
        // ucnt picks a cell that lies ucnt cell widths (column 4) to the right of the sprite's own
        // source cell, for equal-width cells laid out across one image.
        int[][] sprites = seb.GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            Image img = imgs[sprites[i][1]];	// image
            // The base cell is drawn instead whenever the shifted cell would not end strictly
            // inside the image. With column 2 = 0, width 16 and a 64-wide image, ucnt 2 gives 0 +
            // 32 + 16 = 48 < 64, so source x is 32. ucnt 3 gives 64, which is not below 64, so the
            // base cell at 0 is drawn.
            if (sprites[i][2] + ucnt * sprites[i][4] + sprites[i][4] < img.GetWidth()) {
                g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2] + ucnt * sprites[i][4], //ucnt分足した位置から
                        sprites[i][3], sprites[i][4], sprites[i][5]);	//width分を取得し描画する
            } else {
                g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2], sprites[i][3],
                            sprites[i][4], sprites[i][5]);
            }
        }
    }

    /**
     * シーブデータを描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb
     * @param imgs seb用image
     * @param frame フレーム
     * @param layer 描画するシーブレイヤー番号 ※2008/11/24追加
     * @param ucnt ucnt分描画
     */
    public void DrawSebU(Graphics g, int x, int y, Seb seb, Image[] imgs,
            int frame, int layer, int ucnt) {
        // This applies the same column stepping to the single sprite that GetSprite returns for
        // the given layer, so only that layer of the frame is drawn.
        int[] sprite = seb.GetSprite(frame, layer);		//指定レイヤのスプライトを取得
        
        Image img = imgs[sprite[1]];// image
        
        if (sprite[2] + ucnt * sprite[4] + sprite[4] < img.GetWidth()) {
            g.DrawImage(img, x + sprite[6], y + sprite[7], sprite[2] + ucnt * sprite[4], //ucnt分足した位置から
                    sprite[3], sprite[4], sprite[5]);	//width分を取得し描画する
        } else {
            g.DrawImage(img, x + sprite[6], y + sprite[7], sprite[2], sprite[3],
                    sprite[4], sprite[5]);
        }
    }

    /**
     * シーブデータを描画(縦)
     * 急ブレーキの跡描画に使用
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb
     * @param imgs seb用image
     * @param frame フレーム
     * @param vcnt
     */
    public void DrawSebV(Graphics g, int x, int y, Seb seb, Image[] imgs,
            int frame, int vcnt) {
        // This is the vertical counterpart of DrawSebU. vcnt steps the source cell down by
        // multiples of its height (column 5), and the base cell is drawn when the stepped cell
        // would reach the image's bottom edge.
        int[][] sprites = seb.GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            Image img = imgs[sprites[i][1]];//image
            if (sprites[i][3] + vcnt * sprites[i][5] + sprites[i][5] < img.GetHeight()) {
                g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2],
                        sprites[i][3] + vcnt * sprites[i][5], sprites[i][4], sprites[i][5]);
            } else {
                g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2], sprites[i][3], sprites[i][4],
                        sprites[i][5]);
            }
        }
    }

    /**
     * シーブデータを描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb
     * @param img描画用Image
     * @param frame フレーム
     */
    public void DrawSeb(Graphics g, int x, int y, Seb seb, Image img, int frame) {
        // Every sprite that is not skipped is drawn from the single img passed in. Column 1 is
        // only checked for being negative and does not pick an image.
        int[][] sprites = seb.GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            if (sprites[i][1] < 0) {
                continue;
            }
            g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2], sprites[i][3], sprites[i][4],
                    sprites[i][5]);
        }
    }

    /**
     * シーブデータを反対向きに描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb 
     * @param frame フレーム
     * @param imgs seb用image
     */
    public void DrawSebReverse(Graphics g, int x, int y, Seb seb, int frame,
            Image[] imgs) {
        // Placement is mirrored around x: a sprite at offset 10 that is 20 wide lands at x - 30 to
        // x - 10 instead of x + 10 to x + 30. This method does not call SetFlipMode, so any
        // mirroring of the pixels depends on the flip mode already set on g.
        int[][] sprites = seb.GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            if (sprites[i][1] < 0) {
                continue;
            }
            g.DrawImage(imgs[sprites[i][1]], x - sprites[i][6] - sprites[i][4], y + sprites[i][7],
                    sprites[i][2], sprites[i][3], sprites[i][4], sprites[i][5]);
        }
    }

    /**
     * 人間描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param sebId sebId
     * @param frame
     * @param human 
     */
    public void DrawHuman(Graphics g, int x, int y, int sebId, int frame,
            game.Human human) {
        // Tire stays 1 when the human has no car. For type_ 1 the index is moved into the 1000+
        // range, which the full overload draws as a vehicle from carData_[chara % 1000];
        // characterIndex_ 7 becomes 1007 and uses carData_[7]. Only the vehicle path reads tire.
        int tire = 1;
        int chara = human.characterIndex_;
        if (human.type_ == 1) {
            if (human.car_ != null) {
                tire = human.car_.GetTire();
            }
            if (chara < 1000) {
                chara += 1000;
            }
        }

        DrawHuman(g, x, y, sebId, frame, chara, 0, human.headDir_,
                human.color_, tire);
    }

    /**
     * 人間描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param sebId
     * @param frame
     * @param chara characterIndex_
     */
    public void DrawHuman(Graphics g, int x, int y, int sebId, int frame,
            int chara) {
        // The color defaults to team 0's color when team data is loaded. It switches to the
        // character's own team color for indices below 1000 whose team_ is not -1, while vehicles
        // keep the default. Head direction -1 skips head-direction handling, and tire 0 is passed.
        int color = 0;

        if (teamData_ != null) {
            color = teamData_[0].color_;
        }
        if (chara < 1000 && characters_[chara % 1000].team_ != -1) {
            color = teamData_[characters_[(chara % 1000)].team_].color_;
        }
        DrawHuman(g, x, y, sebId, frame, chara, 0, -1, color, 0);

    }

    /**
     * 人間描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param sebId
     * @param frame
     * @param chara characterIndex_
     * @param flag
     */
    public void DrawHuman(Graphics g, int x, int y, int sebId, int frame,
            int chara, int flag) {
        // The color is chosen as in the overload above, and the caller's flag is passed through
        // for reversal and aura hiding.
        int color = 0;

        if (teamData_ != null) {
            color = teamData_[0].color_;
        }
        if (chara < 1000 && characters_[chara % 1000].team_ != -1) {
            color = teamData_[characters_[(chara % 1000)].team_].color_;
        }
        DrawHuman(g, x, y, sebId, frame, chara, flag, -1, color, 0);
    }

    /**
     * 人間描画
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 床上下座標
     * @param sebId
     * @param frame 
     * @param chara characterIndex_
     * @param flag フラグ
     * @param headDir 向き
     * @param color 
     */
    public void DrawHuman(Graphics g, int x, int y, int sebId, int frame,
            int chara, int flag, int headDir, int color) {
        // Tire 0 is passed, which only matters on the vehicle path.
        DrawHuman(g, x, y, sebId, frame, chara, flag, headDir, color, 0);
    }

    /**
     * 人間描画
     * @see
     * 2008/11/24 色筋肉車対応
     */
    public void DrawHuman(Graphics g, int x, int y, int sebId, int frame,
            int chara, int flag, int headDir, int color, int tire) {
        // HUMANFLAG_REVERSE sets flip mode 1 on g for the whole figure and mirrors each sprite's x
        // about x. While the figure is reversed, the per-sprite flip bits in columns 8 and 9 are
        // not applied.
        if (BitUtil.Check(flag, HUMANFLAG_REVERSE)) {
             g.SetFlipMode(1);
        }

        // Indices of 1000 and above draw a vehicle from resVehicle_ using carData_[chara % 1000].
        // Lower indices draw a character from resBody_ and resHead_.
        if (chara >= 1000) {
            data.CarData carData = carData_[chara % 1000];
            int[][] sprites = resVehicle_.seb[sebId].GetSprites(frame);
            for (int i = 0; i < sprites.Length; i++) {
                //--------
                // 描画
                bool renderMode = false;
                // A sprite with a non-zero column 10 gets its own render mode only when g is in
                // the default state (operator 0, source ratio 255); otherwise the current mode is
                // left as it is.
                if ((sprites[i][10] != 0) && (g.GetRenderModeOperator() == 0)
                    && (g.GetRenderModeSrcRatio() == 255)) {
                    renderMode = true;
                }
                int alpha;
                if (renderMode) {
                    // レンダーモード変更 (チューニング状態(アルファのみ))
                    alpha = (int)((sprites[i][11] & 0xFF000000L) >> 24) & 0xFF;
                    if(sprites[i][10] == 1) {
                        g.PushRenderMode(1, 
                                alpha, 255 - alpha);
                    }else if(sprites[i][10] == 2) {
                        g.PushRenderMode(1, 
                                alpha, 255);
                    }else if(sprites[i][10] == 3) {
                        g.PushRenderMode(2,
                               alpha, 255);
                    } 
                }
                int width = sprites[i][2];
                int height = sprites[i][3];
                int x_off = sprites[i][6];
                int y_off = sprites[i][7];
                int index = sprites[i][1];
                  if (index < 0) {
                    // The render mode pushed above is popped also for a sprite with no image.
                    if (renderMode) {
                        g.PopRenderMode();
                    }
                    continue;
                }
                Image img = null;
                // An image index of 100 or more is replaced by the car's bodyResource_. A value
                // below 100 picks resVehicle_.img[value + 10], so 3 gives img[13]. A value of 100
                // or more is reduced mod 100 and built by ColorImage with color, so 105 gives
                // colored image 5.
                if (index >= 100) {
                    // ベース
                    index = carData.bodyResource_;
                    if (index < 100) {
                        index += 10;
                        img = resVehicle_.img[index];
                    } else {
                        index %= 100;
                        img = ColorImage(imgVehicle_, index, color, resVehicle_, 10);
                    }
  
                } else if (index == 0) {
                        // タイヤ描画
                        index = tire;
                        // Image index 0 is replaced by the tire argument, so the same vehicle
                        // frame can show different tires.
                        img = resVehicle_.img[index];
                } else {
                    // 他
                    img = resVehicle_.img[index];
                }
                if (BitUtil.Check(flag, HUMANFLAG_REVERSE)) {
                    // The sprite's right edge (offset plus width column 4) is subtracted from x.
                    // With x = 100, offset 10 and width 20, the sprite lands at 70–90 instead of
                    // 110–130.
                    g.DrawImage(img, x - x_off - sprites[i][4], y + y_off, width,
                            height, sprites[i][4], sprites[i][5]);
                } else {
                    // Column 8 adds 1 and column 9 adds 2, so both set gives mode 3. The mode is
                    // reset to 0 right after the draw so it does not carry over to the next
                    // sprite.
                    int flipmode = sprites[i][8] * 1 + sprites[i][9] * 2;
                    if (flipmode != 0) {
                        g.SetFlipMode(flipmode );
                    }
                    g.DrawImage(img, x + x_off, y + y_off, width, height,
                            sprites[i][4], sprites[i][5]);
                    if (flipmode != 0) {
                          g.SetFlipMode(0 );
                    }
                }
                if (renderMode) {
                    // レンダーモード変更 (チューニング状態(アルファのみ))
                    g.PopRenderMode();
                }
            }

            // The whole-figure flip set at the start is reset on this path too.
            if (BitUtil.Check(flag, HUMANFLAG_REVERSE)) {
                g.SetFlipMode(0);
            }
            return;
        }

        {
        // On the character path, sebId may be swapped for another animation before its sprites are
        // read. FLAG_MECHA characters map 0, 1, 3 and 4 to 16, 8, 10 and 11, and head_ 29 maps 20
        // and 17 to 22 and 23.
        data.Character charaData = characters_[chara];
        
        // pepe対応
        if (charaData.Check(data.Character.FLAG_MECHA)) {
                    // チャラ男の黒Tシャツ着てないバージョン
            if (sebId == 0) {
                sebId = 16;
            }
                    // チャラ男の茶Tシャツ着てないバージョン
            if (sebId == 1) {
                sebId = 8;
            }
                    // 水着おばはんの黒Tシャツ着てないバージョン            
            if (sebId == 3) {
                sebId = 10;
            }
                    // 水着おっさんの茶Tシャツ着てないバージョン                        
            if (sebId == 4) {
                sebId = 11;
            }
        }

        // 水着おばさん専用
        if (charaData.head_ == 29) {
            if (sebId == 20) {
                sebId = 22;
            }
            else if (sebId == 17) {
                sebId = 23;
            }
        }
            
        // The sprites are read after the remapping, so every later lookup, including
        // BODY_PARAMS[sebId], uses the remapped sebId.
        int[][] sprites = resBody_.seb[sebId].GetSprites(frame);
        
        // The aura is drawn before the body sprites, so the figure covers it. HUMANFLAG_AURA_HIDE
        // skips the aura entirely.
        if (!BitUtil.Check(flag, HUMANFLAG_AURA_HIDE)) {
            // オーラ描画
            int auraLevel = charaData.auraLevel_;
            // The use-aura level replaces the base level when useAuraType_ is not -1, unless
            // HUMANFLAG_USEAURA_HIDE is set. A final level of -1 means no aura, and sebIds 0, 27
            // and 21 never get one here.
            if (!BitUtil.Check(flag, HUMANFLAG_USEAURA_HIDE) && charaData.useAuraType_ != -1) {
                auraLevel = charaData.useAuraLevel_;
            }
            // ボディ０は描画しない　sebId=27 くるま より後ろに描画するために遅らせて描画（ＯＬはサイドミラーの前に描画しそれ以下の車には描画される）　
            //ＯＬはサイドミラーの前に描画し、それ以下の車には描画される
            if (auraLevel != -1 && sebId != 0 && sebId != 27 && sebId != 21) {
                // FormManager描画
                form.FormManager manager = form.FormManager.GetInstance();
                // The aura frame is auraLevel * 2 plus loopCounter_ / 2 % 2, so it alternates
                // between two frames and switches every two counter steps. Level 1 shows frames 2
                // and 3, or 10 and 11 for sebIds 2 and 5, which add 8.
                int dx = 0;
                int dy = 0;
                // 水着レーサー
                if (sebId == 2 || sebId == 5) {
                    // For sebIds 2 and 5 the aura is placed at the offset of the first sprite
                    // whose column 1 is not above 1, plus (15, 22). Frames 4 to 6 shift it one
                    // pixel right and frame 7 one pixel up.
                    dx = 15;
                    dy = 22;
                    if (frame == 4 || frame == 5 || frame == 6) {
                        dx++;
                    }
                    if (frame == 7) {
                        dy--;
                    }
                    // 何故かheadが入らないので、頭じゃないところにあるかも
                    for (int i = 0; i < sprites.Length; i++) {
                        // Only the first matching sprite gets an aura. If no sprite matches, none
                        // is drawn for these sebIds.
                        if (sprites[i][1] > 1) {
                            continue;    // bodyかheadくらいしか最初にこない？
                        }
                        resCom_.DrawSeb(g, x + sprites[i][6] + dx, y + sprites[i][7] + dy,
                                RESCOM_SEB_AURA, 8 + (auraLevel * 2) + manager.loopCounter_ / 2 % 2);
                        break;
                    }
                    // 子供
                } else {
                    // Other sebIds draw the aura at x, y with small x shifts for certain
                    // animations.
                    if (sebId == 3 || sebId == 4) {
                        dx = -1;
                    } else if (sebId == 10 || sebId == 11 || sebId == 15) {
                        dx = -1;
                    }
                    if (sebId == 18) {
                        dx = 7;
                    } // 手を叩くのにあわせて修正

                    resCom_.DrawSeb(g, x + dx, y + dy, RESCOM_SEB_AURA,
                            (auraLevel * 2) + manager.loopCounter_ / 2 % 2);
                }
            }
        }
        
        for (int i = 0; i < sprites.Length; i++) {
            int[] sprite = sprites[i];
            // 描画
            int width = sprite[2];
            int height = sprite[3];
            int x_off = sprite[6];
            int y_off = sprite[7];
            int index = sprite[1];
            if (index < 0) {
                continue;
            }
            // 凡例
            // id     : 10   | 00     | 01
            // prop   : body | head   | head(向き)
            // use    : body | head   | face-nomal
            // off
            //  +0    : index<10        index<10
            //  +10   : index=10
            //  +1～  :       index>0
            //  +100～:       
            //
            bool isHumanBody = index >= 10;
            // Index 0 or 1 is the head slot and 10 or more the body slot; negative indices were
            // skipped above. Indices 2 to 9 fall through to the plain image lookup at the end of
            // the chain.
            bool isHumanHead = index <= 1;
            Image img = null;

            

            // 顔
            if (isHumanHead) {
                // A head_ below 100 indexes resHead_.img directly. A value of 100 or more is
                // reduced mod 100 and built by ColorImage with color, using base 0 here where the
                // body and vehicle use 10.
                index = charaData.head_;
                if (index < 100) {
                    index = 0 + index;
                    img = resHead_.img[index];
                } else {
                    index %= 100;
                    
                    img = ColorImage(imgHead_, index, color, resHead_, 0);
                }
                // With a head direction, BODY_PARAMS gives a base sebId and headDir is added to
                // it. The first sprite with image index 0 in that animation's same frame replaces
                // this one for source position and size, while x_off and y_off stay those read
                // from the original sprite.
                if (headDir != -1) {
                    int bodySebId = BODY_PARAMS[sebId][BODYPARAM_DIRECT_BASE];
                    if (bodySebId != -1) {
                        int[][] bodySprites = resBody_.seb[bodySebId + headDir].GetSprites(frame);
                        for (int j = 0; j < bodySprites.Length; j++) {
                            if (bodySprites[j][1] == 0) {
                                sprite = bodySprites[j];
                                
                                width = sprite[2];
                                height = sprite[3];
                                break;
                            }
                        }
                    } else {
                        // Without a direction animation, the value passed in column 2's place
                        // becomes headDir * 32, so headDir 2 gives 64. This happens only while
                        // columns 2 and 3 are both below 128.
                        if(width < 128 && height < 128) {
                            width = headDir * 32;
                        }
                    }
                }
            } else if (isHumanBody && BODY_PARAMS[sebId][BODYPARAM_FIX] == 0) {
                // The body image comes from the character's body_ array: entry 0 by default, or
                // the entry BODY_PARAMS names for this sebId when that is not -1. Values below 100
                // map to resBody_.img[value + 10], and 100 or more to ColorImage's image value %
                // 100. A non-zero BODYPARAM_FIX skips all of this.
                index = charaData.body_[0];
                int off = BODY_PARAMS[sebId][BODYPARAM_BODY];
                if (off != -1) {
                    index = charaData.body_[off];
                }
                if (index < 100) {
                    index = 10 + index;
                    img = resBody_.img[index];
                } else {
                    index %= 100;
                    img = ColorImage(imgBody_, index, color, resBody_, 10);
                }
            } else {
                // This is the plain lookup for indices 2 to 9 and for body slots of animations
                // whose BODYPARAM_FIX is non-zero.
                img = resBody_.img[index];
            }
            
            if (BitUtil.Check(flag, HUMANFLAG_REVERSE)) {
                // 表示判定
                g.DrawImage(img, x - x_off - sprite[4], y + y_off, width, 
                            height, sprite[4], sprite[5]);
                // 帽子が見えない問題
                if (isHumanHead && charaData.Check(data.Character.FLAG_MECHA)) {
                    // FLAG_MECHA heads get resCaps_.img[color] drawn at the same place and size
                    // over the head, so color must be a valid index into resCaps_.img here.
                    g.DrawImage(resCaps_.img[color], x - x_off - sprite[4], y + y_off, width, 
                            height, sprite[4], sprite[5]);
                }
            } else {
                // Per-sprite flip is applied only when the figure is not reversed, and it is reset
                // to 0 after each sprite.
                int flipmode = sprite[8] * 1 + sprite[9] * 2;
                if (flipmode != 0) {
                    g.SetFlipMode(flipmode );
                }
                g.DrawImage(img, x + x_off, y + y_off, width, height,
                        sprite[4], sprite[5]);
                // 帽子が見えない問題
                if (isHumanHead && charaData.Check(data.Character.FLAG_MECHA)) {
                    g.DrawImage(resCaps_.img[color], x + x_off, y + y_off, width, height, sprite[4], sprite[5]);
                }
                
                if (flipmode != 0) {
                      g.SetFlipMode(0 );
                }
            }
        }

        // This resets the whole-figure flip set at the start; the vehicle path resets it before
        // its return.
        if (BitUtil.Check(flag, HUMANFLAG_REVERSE)) {
            g.SetFlipMode(0);
        }
        }
    }

    /**
     * 湾仔込み系画像(通勤/帰宅などでの車、路線バス、ジープ、トレーラ、長距離バンなど)、
     * パチンコ屋などの画像(一部除く)ならresident
     * @param g 描画先グラフィックス
     * @param x 描画X座標
     * @param y 描画Y座標
     * @param seb
     * @param frame
     * @param id
     */
    public void DrawResident(Graphics g, int x, int y, int seb, int frame, int id) {
        // resResident_.seb supplies only the layout, and the pixels come from bImgResident_.
        // Sprite index 0 is replaced by id so one layout can show different images, and -1 is
        // skipped.
        int[][] sprites = resResident_.seb[seb].GetSprites(frame);
        for (int i = 0; i < sprites.Length; i++) {
            int index = sprites[i][1];
            if (index == -1) {
                continue;
            }
            if (index == 0) {
                index = id;
            }
            int flipmode = sprites[i][8] * 1 + sprites[i][9] * 2;
            if (flipmode != 0) {
                g.SetFlipMode(flipmode);
            }
            try {
                // A new Image is made from bImgResident_ on every draw and disposed once drawn.
                // Any exception is logged, and the loop goes on to the next sprite after the flip
                // mode is reset below.
                Image img = bImgResident_[index].ToImage();
                g.DrawImage(img, x + sprites[i][6], y + sprites[i][7], sprites[i][2],
                        sprites[i][3], sprites[i][4], sprites[i][5]);
                if (img != null) {
                    img.Dispose();
                }
                img = null;
            } catch (System.Exception e) {
                Log.Info(e);
            }
            if (flipmode != 0) {
                g.SetFlipMode(0);
            }
        }
    }

    /**
     * 座標が矩形内なら真
     * @param x テストX座標
     * @param y テストY座標
     * @param left 
     * @param top
     * @param right
     * @param bottom
     * @return
     */
    public static bool ColRect(int x, int y,
            int left, int top, int right, int bottom) {
        // The strict comparisons exclude the edges: with left 0 and right 10, x = 0 and x = 10 are
        // outside and x = 5 is inside.
        return (left < x && x < right && top < y && y < bottom);
    }

    /**
     * 重なっている部分があれば
     *
     * @param left1
     * @param top1
     * @param right1
     * @param bottom1
     * @param left2
     * @param top2
     * @param right2
     * @param bottom2
     * @return
     */
    public static bool ColRect(int left1, int top1, int right1, int bottom1,
            int left2, int top2, int right2, int bottom2) {
        // Touching edges count as overlapping: right1 = 10 and left2 = 10 fails the right1 < left2
        // test, so true is returned.
        if (right1 < left2 || bottom1 < top2 || left1 > right2 || top1 > bottom2) {
            return false;
        }
        return true;
    }

    /**
     * 数値を３桁で区切る
     *
     * @return
     */
    public static string CommaSeparate(long value) {
        // The method works on the absolute value and puts the sign back after grouping. Digits are
        // walked from the right, and a comma goes before every fourth and seventh digit and so on:
        // -1234567 becomes "1,234,567" and then "-1,234,567", and 0 gives "0".
        bool negative = value < 0;

        if (negative) {
            value = -value;
        }

        string digits = "" + value;
        string result = "";
        int len = 0;
        for (int i = digits.Length - 1; i >= 0; i--) {
            if (len > 0 && len % 3 == 0) {
                result = "," + result;
            }
            result = digits[i] + result;
            len++;
        }

        if (negative) {
            result = "-" + result;
        }

        return result;
    }

    /**
     *
     * @param seb
     * @param x
     * @param y
     * @param frame
     * @return
     */
    public int[] GetBRectSeb(Seb seb, int x, int y, int frame) {
        
        // The shared getBRectSeb_tmp array is returned and overwritten by the next call, so a
        // caller that keeps the rectangle must copy it. Only entries 0 and 1 are offset by x and
        // y; entries 2 and 3 are copied unchanged.
        short[] br = seb.GetBoundingRect(frame);
        getBRectSeb_tmp[0] = x + br[0];
        getBRectSeb_tmp[1] = y + br[1];
        getBRectSeb_tmp[2] = br[2];
        getBRectSeb_tmp[3] = br[3];
        return getBRectSeb_tmp;
    }

    /**
     * 縦方向スクロールバーを描画
     *
     * @param g 描画先グラフィックス
     * @param x	描画X座標
     * @param y	描画Y座標
     * @param w 幅
     * @param h 高さ
     * @param value		スクロールバーの値。
     * @param maximum	スクロールバーの表示範囲の最大値。
     * @param largeChange	ユーザーが長い距離 (クリックのつまみボタンの内側) でスクロールさせた場合に加算または減算する量。
     */
    public void DrawVerticalScroll(Graphics g,
            int x, int y, int w, int h,
            int value, int maximum, int largeChange) {
        // maximum is raised to at least largeChange - 1 so the thumb is never longer than the
        // track. It is then kept at 0 or more so the divisor maximum + 1 is at least 1.
        if (maximum < (largeChange - 1)) {
            maximum = largeChange - 1;
        }
        g.SetColor(Graphics.GetColorOfRGB(196, 27, 123));
        g.FillRect(x + 1, y, 1, h - 2);	// left
        g.FillRect(x, y, w, 1);	// top
        g.FillRect(x, y - 1 + h - 2, w, 1);	// bottom

        if (maximum < 0) {
            maximum = 0;
        }
        // The track excludes the two frame rows. For h = 102, maximum 99, value 20 and largeChange
        // 10, the track is 100 high and the thumb starts 20 pixels down and is 10 high. A thumb
        // that runs past the track bottom is cut off there, and one with no height draws nothing.
        h -= 2;
        int y0 = y + (value) * h / (maximum + 1);
        int h0 = (largeChange) * h / (maximum + 1);
        if (y0 + h0 > y + h) {
            h0 = y + h - y0;
        }
        if (h0 <= 0) {
            return;
        }
        // 背景
        g.SetColor(Graphics.GetColorOfRGB(242, 30, 129));
        // The thumb body is drawn first, then one darker pixel at each of its four corners.
        g.FillRect(x, y0, w, h0);
        
        // 外枠
        g.SetColor(Graphics.GetColorOfRGB(196, 27, 123));
        g.FillRect(x, y0, 1, 1);	// left-top
        g.FillRect(x + w - 1, y0, 1, 1);	// right-top
        g.FillRect(x, y0 + h0 - 1, 1, 1);	// left-bottom
        g.FillRect(x + w - 1, y0 + h0 - 1, 1, 1);	// right-bottom
    }

    /**
     * 横方向スクロールバーを描画
     *
     * @param g 描画先グラフィックス
     * @param x	描画X座標
     * @param y	描画Y座標
     * @param w 幅
     * @param h 高さ
     * @param value		スクロールバーの値。
     * @param maximum	スクロールバーの表示範囲の最大値。
     * @param largeChange	ユーザーが長い距離 (クリックのつまみボタンの内側) でスクロールさせた場合に加算または減算する量。
     */
    public void DrawHorizontallScroll(Graphics g,
            int x, int y, int w, int h,
            int value, int maximum, int largeChange) {
        // This mirrors DrawVerticalScroll with the axes swapped, but the full width w is used as
        // the track. For w = 100, maximum 49, value 10 and largeChange 25, the thumb starts 20
        // pixels in and is 50 wide.
        if (maximum < (largeChange - 1)) {
            maximum = largeChange - 1;
        }
        g.SetColor(Graphics.GetColorOfRGB(196, 27, 123));
        g.FillRect(x, y + 1, w - 2, 1);	// top
        g.FillRect(x, y, 1, h);    // left
        g.FillRect(x - 1 + w - 2, y, 1, h);    // right

        if (maximum < 0) {
            maximum = 0;
        }
        int x0 = x + (value) * w / (maximum + 1);
        int w0 = (largeChange) * w / (maximum + 1);
        if (x0 + w0 > x + w) {
            w0 = x + w - x0;
        }
        if (w0 <= 0) {
            return;
        }
        // 背景
        g.SetColor(Graphics.GetColorOfRGB(242, 30, 129));
        g.FillRect(x0, y, w0, h);
        
        // 外枠
        g.SetColor(Graphics.GetColorOfRGB(196, 27, 123));
        g.FillRect(x0, y, 1, 1);	// left-top
        g.FillRect(x0, y + h - 1, 1, 1);	// left-bottom
        g.FillRect(x0 + w0 - 1, y, 1, 1);	// right-top
        g.FillRect(x0 + w0 - 1, y + h - 1, 1, 1);	// right-bottom
    }

    /**
     * 乱数を初期化
     *
     * @param seed
     */
    public static void Randomize(long seed) {
        // This seeds the static generator that Random draws from, and every caller shares its
        // state.
        random.SetSeed(seed);
    }

    /**
     * int値の乱数を取得
     *
     * @param n
     * @return
     */
    public static int Random(int n) {
        // The remainder of a negative draw is negative, so Abs maps it into 0 to n - 1 for a
        // positive n. For n = 7, a draw of -10 gives -3 and then 3.
        return (java.lang.JMath.Abs(random.NextInt() % n));
    }

    /**
     * ポップアップメッセージをクリア
     */
    public void ClearPopupMessages() {
        // Every queued message is dropped, including ones still waiting out their delay.
        popupMessages_.RemoveAllElements();
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     */
    public void AddPopupMessage(int id, string msg) {
        // The shorter overloads all forward to the nine-argument version with defaults: key -1,
        // start -1 when not given, length POPLENGTH, wait 0, animation on, and no character or
        // arg.
        AddPopupMessage(id, msg, -1, -1, POPLENGTH, 0, true, -1, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param wait
     */
    public void AddPopupMessage(int id, string msg, int wait) {
        AddPopupMessage(id, msg, -1, -1, POPLENGTH, wait, true, -1, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param start
     * @param length
     */
    public void AddPopupMessage(int id, string msg, int start, int length) {
        AddPopupMessage(id, msg, -1, start, length, 0, true, -1, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param key
     * @param start
     * @param length
     * @param wait
     */
    public void AddPopupMessage(int id, string msg, int key, int start, int length, int wait) {
        AddPopupMessage(id, msg, key, start, length, wait, true, -1, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param key
     * @param start
     * @param length
     * @param wait
     * @param isAnimation
     */
    public void AddPopupMessage(int id, string msg, int key, int start, int length,
            int wait, bool isAnimation) {
        AddPopupMessage(id, msg, key, start, length, wait, isAnimation, -1, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param key
     * @param start
     * @param length
     * @param wait
     * @param isAnimation
     */
    public void AddPopupMessage(int id, string msg, int key, int start, int length,
            int wait, bool isAnimation, int character) {
        AddPopupMessage(id, msg, key, start, length, wait, isAnimation, character, null);
    }

    /**
     * ポップアップメッセージを登録
     *
     * @param msg
     * @param key
     * @param start
     * @param length
     * @param wait
     * @param isAnimation
     * @param arg
     */
    public void AddPopupMessage(int id, string msg, int key, int start, int length,
            int wait, bool isAnimation, int character, int[] arg) {
        // A message whose text equals one already queued is not added again. Instead the queued
        // entry's start counter is lowered to the new start if that is smaller, and its other
        // fields stay as they were.
        for (int i = 0; i < popupMessages_.Size(); i++) {
            object[] entry = (object[]) popupMessages_.ElementAt(i);
            TextLayout queued = (TextLayout) entry[0];
            if (queued.GetText().Equals(msg)) {
                int[] info = (int[]) entry[1];
                if (info[0] > start) {
                    
                    info[0] = start;
                }
                return;
            }
        }
        // Each entry is an object array of the laid-out text, an int array {start counter, frame
        // id, length, key, wait, animation flag, character}, and the caller's arg array. The text
        // color is fixed at (30, 30, 30).
        TextLayout layout = new TextLayout();
        layout.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
        layout.SetText(msg);
        layout.Flush();
        popupMessages_.AddElement(
                new object[]{
                    layout,
                    new int[]{start, id, length, key, wait, (isAnimation ? 1 : 0), character},
                    arg // no save
                });
    }

    /**
     * ポップアップメッセージを削除
     *
     * @param key
     */
    public void RemovePopupMessages(int key) {
        // The loop walks backwards so that removing an entry does not shift the ones still to be
        // checked, and every entry with a matching key is removed.
        for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
            object[] entry = (object[]) popupMessages_.ElementAt(i);
            int[] info = (int[]) entry[1];
            if (info[3] == key) {
                popupMessages_.RemoveElementAt(i);
            }
        }
    }

    /**
     * ポップアップメッセージを描画
     *
     * @param g 描画先グラフィックス
     * @param bottom	
     */
    public void DrawPopupMessage(Graphics g, int bottom) {
        DrawPopupMessage(g, bottom, false);
    }

    /**
     * ポップアップメッセージを描画
     *
     * @param g 描画先グラフィックス
     * @param bottom	
     * @param fukidashi 吹き出しか
     */
    public void DrawPopupMessage(Graphics g, int bottom, bool fukidashi) {
        // Drawing takes two passes. The first walks from the oldest entry upward from bottom,
        // subtracting each visible height to find the top y. The second draws from the newest
        // entry at that top down to the oldest, so the newest message is on top.
        surface.GameView view = surface.GameView.GetInstance();
        surface.GamePad gamePad = surface.GamePad.GetInstance();
        
        int[] heights = new int[popupMessages_.Size()];
        int y = bottom;

        for (int i = 0; i < popupMessages_.Size(); i++) {
            object[] entry = (object[]) popupMessages_.ElementAt(i);
            int[] info = (int[]) entry[1];
            // Entries still waiting, with wait above 0, take no space and are not drawn.
            if (info[4] > 0) {
                continue;
            }
            int start = info[0];
            // An entry is visible for 16 + length ticks. With animation on, its height grows over
            // the first 8 ticks and shrinks over the last 8. For h0 19 and info[2] = 24 (local
            // length 40), start 4 gives 19 * 4 / 8 = 9 and start 37 gives 9 again. Start -1 gives
            // -19 / 8 = -2, so the entry is skipped. The bottom entry (index 0) is 2 pixels
            // taller.
            int length = 16 + info[2];
            int h0 = 19;//ポップアップメッセージの１行の高さ
            if (i == 0) {
                h0 = 19 + 2;
            }
            //2008/10/09 スクロールしないようにしこし高さ変更補正より定数ぷらす2に変更
            int h = h0;
            if (info[5] == 1) {
                if (start <= 8) {
                    h = h0 * start / 8;
                } else if (start >= length - 8 + 1) {
                    h = h0 * (length - start + 1) / 8;
                }
            }
            heights[i] = h;
            if (h <= 0) {
                continue;
            }
            y -= h;
        }
        // The width is the game width, but at least 240 plus both side areas. In GamePad mode 2,
        // drawing starts after the left side area.
        int w = ClampMin(view.GetGameWidth(),
                240 + view.GetSideSoftWidth() * 2);

        // tempY is the total stacked height plus 20, and it is handed to EndTempRender after
        // drawing.
        int tempY = bottom - y + 20;
        g = BeginTempRender(g);
        int x = 0;
        if (surface.GamePad.GetInstance().GetMode() == 2) {
            x = view.GetSideSoftWidth();
        }
        // ポップアップメッセージ文字の右端
        int w0 = w - view.GetSideSoftWidth() * 2;
        // 表示比率
        double ratio = (double) (w - view.GetSideSoftWidth() * 2) / 240;
        
        int ins = 0;

        if (!Language.Japanese()) {
            ins = 1;
        }
      
        // When GamePad mode 2 leaves less than 240 pixels between the side areas, the messages are
        // drawn under a scale matrix in local coordinates with a 240-pixel frame. They are shifted
        // down by (int)(21 * (1 - scale)) + 1, so scale 0.75 gives 5 + 1 = 6. The finally block
        // pops this state even if drawing throws.
        float scale = (float) (view.GetGameWidth() - view.GetSideSoftWidth() * 2) / 240f;
        // 吹き出し対策
        bool scaled = (gamePad.GetMode() == 2 && scale < 1);
        if (scaled) {
            int off = (int) (21 * (1.0f - scale)) + 1;
            y += off;
            g.PushMatrix(Matrix.Scale(scale, scale, 0, 0));
            g.BeginLocalCoordination(ref x, ref y);
            w0 = 240;
        }
        try {
            for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
                object[] entry = (object[]) popupMessages_.ElementAt(i);
                int[] info = (int[]) entry[1];
                if (info[4] > 0) {
                    continue;
                }
                int id = info[1];
                TextLayout textLayout = (TextLayout) entry[0];
                if (heights[i] <= 0) {
                    continue;
                }
                // Without fukidashi, the frame is built from three pieces of resCom_.seb[10] at
                // frame id: a 10-pixel left piece at x, a 40-pixel right piece ending at w0, and a
                // middle piece stretched between them. With fukidashi set, nothing is drawn, but y
                // still advances.
                if (fukidashi == false) {
                    DrawSebScale(g, x, y, 10, -1, resCom_.seb[10], id, 0, -1, 10, -1); // ポップアップ画面左部
                    DrawSebScale(g, w0 - 40, y, 40, -1, resCom_.seb[10], id, 200, -1, 40, -1);
                    DrawSebScale(g, x + 10, y, w0 - x - 50, -1, resCom_.seb[10], id, 10, -1, 190, -1);
                    
                    // 必殺技用
                    if (id == 3) {
                        // Id 3 draws only the character named by the entry's character field,
                        // clipped to an 18-pixel strip at a fixed x of 228. Id 4 does the same
                        // shifted by x and then draws the text.
                        data.Character target = characters_[info[6]];
                        g.ClipRect(0, y + 2, cfg.MyConfig.GAMESCREEN_WIDTH, 18, true);
                        DrawHuman(g, 228, y + 20, 0, 0, target.id_);
                        g.PopClip();
                    
        // 必殺技狭い時
                    } else if (id == 4) {
                        data.Character target = characters_[info[6]];
                        g.ClipRect(0 + x, y + 2, cfg.MyConfig.GAMESCREEN_WIDTH, 18, true);
                        DrawHuman(g, 228 + x, y + 20, 0, 0, target.id_);
                        g.PopClip();
                        textLayout.Draw(g, 8 + x, y + 6);
                    } else {
                        textLayout.Draw(g, 8 + x, y + 6);
                    // 上から８・４補正のため６
                    }
                }
                // y advances by the height found in the first pass, which keeps the two passes in
                // step.
                y += heights[i];
            }
        } finally {
            if (scaled) {
                g.EndLocalCoordination();
                g.PopMatrix();
            }
        }

        EndTempRender(g, tempY);// popup都合上
    }

    /**
     * 指定座標にポップアップメッセージを描画
     *
     * @param g 描画先グラフィックス
	 * @param id	
     * @param text 文字列
	 * @param bottom	
     */
    public void DrawPopupMessage(Graphics g, int id, string text, int bottom) {
        // One message is drawn at once, outside the queue: frame id of resCom_.seb[10] at x 0 with
        // its top 21 pixels above bottom, and the text 6 pixels in and 6 down.
        int y = bottom - 21;//ポップアップメッセージ21
        
        resCom_.seb[10].DrawFrame(g, 0, y, resCom_.img, id, -1);
        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
        g.DrawString2(text, 6, y + 6);
    }

    /**
     * ポップアップメッセージを更新
     */
    public void UpdatePopupMessage() {
        // This is called once per tick. The wait is decremented first, and while it stays above 0
        // the entry is left alone, so a wait of 3 holds it for two calls. After that, start
        // advances by one per call, and the entry is removed once start exceeds 16 + length; with
        // length 24 and start 0, it is removed on the 41st call.
        for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
            object[] entry = (object[]) popupMessages_.ElementAt(i);
            int[] info = (int[]) entry[1];
            if (--info[4] > 0) {
                continue;
            }
            int start = info[0] = info[0] + 1;
            int length = 16 + info[2];
            if (start > length) {
                popupMessages_.RemoveElementAt(i);
            }
        }
    }

    /**
     * ポップアップメッセージを取得する
     *
     * @param key
     * @return
     */
    public object[] GetPopupMessage(int key) {
        // The newest entry with the key is returned, or null if there is none. It is the same
        // array held in the queue, so changes to it affect the queued message.
        for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
            object[] entry = (object[]) popupMessages_.ElementAt(i);
            int[] info = (int[]) entry[1];
            if (info[3] == key) {
                return entry;
            }
        }
        return null;
    }

    /**
     * イベント実行
     * @param id　イベントID
     * @param args 引数
     * @param argi　引数
	 * @return 
     */
    public form.SubForm ExecEvent(int id, string args, int[] argi) {
        // Out-of-range ids return null without counting. Otherwise the event's count in eventNum_
        // is raised before its script runs, so CheckAlreadyEvent reports true even if the script
        // then opens a form or is delayed.
        if ((id) < 0 || eventData_.Length <= id) {
            return null;
        }

        // もし指定がなく、保存データがセットされているのならば、保存データの値を渡す
        if (args == null && save_ != null) {
            // args falls back to the saved name string only when save_ is loaded. ExecuteScript
            // applies the same fallback for its direct callers.
            args = save_.strs[SAVES_NAME];
        }

        data.EventData evt = eventData_[id];
        if (eventNum_ != null) {
            eventNum_[id] = ClampMax(eventNum_[id] + 1, int.MaxValue);
        }
        // With Config.PRINT on, an event with no script lines is logged. It still goes to
        // ExecuteScript, which returns null for a null script and runs no commands for an empty
        // one.
        if (Config.PRINT) {
            if ((((evt.execsScript_) == null) || (evt.execsScript_.Length == 0))) {
                Log.Info("ID[" + id + "] のイベントは存在しません", (System.Exception) null);
            }
        }

        return ExecuteScript(evt.execsScript_, true, args, argi, 0);

    }

    /**
     * イベントが実施されているかどうか判定
     *
     * @param id イベントのID
     * @return
     */
    public bool CheckAlreadyEvent(int id) {

        if ((id) < 0 || eventData_.Length <= id) {
            return false;
        }

        // This reads the count that ExecEvent raises.
        return (eventNum_[id] > 0);
    }

    /**
     * 遅延スクリプトを追加
     *
     * @param script
     * @param wait
     */
    public void AddDelayScript(int[][] script, string args, int[] argi, int wait) {
        // The whole script is queued to run from its first line after wait. 0 is passed where
        // ExecuteScript passes the next line index when it parks a script.
        game.DelayEvent delay = new game.DelayEvent(
                GetDelayId(script), 0, wait, -1, save_.ints[SAVEI_TALK_CHARA], args, argi);
        delayEvents_.AddElement(delay);
    }

    /**
     * スクリプト実行
     *
     * @param script
     * @param line   標準０
     * @param popup	
     */
    public form.SubForm ExecuteScript(int[][] script, bool popup, string args, int[] argi, int line) {
        if ((script) == null) {
            return null;
        }

        // もし指定がなく、保存データがセットされているのならば、保存データの値を渡す
        if (args == null) {
            args = save_.strs[SAVES_NAME];
        }
        // The arguments are stored in fields before any command runs, and the commands receive
        // those fields rather than the parameters. Any change a command makes to them therefore
        // reaches the following commands and any DelayEvent created here.
        scriptArgStrings_ = args;
        scriptArgInts_ = argi;
        form.SubForm returned = null;
        game.DelayEvent delay = null;
        for (int i = line; i < script.Length; i++) {
            int[] cmd = script[i];
            int id = cmd[0];

            switch (id) {
                // Command 5 parks the rest of the script in a DelayEvent that resumes at the next
                // line after cmd[1], with cmd[2] copied into hour_ when present. The method then
                // returns whatever the previous command returned.
                case 5: // 再度呼び出し用
                    delay = new game.DelayEvent(
                            GetDelayId(script), i + 1, cmd[1], -1, save_.ints[SAVEI_TALK_CHARA],
                            scriptArgStrings_, scriptArgInts_);
                    if (2 < cmd.Length) {
                        delay.hour_ = cmd[2];
                    }
                    delayEvents_.AddElement(delay);
                    return returned;
            }

            // Any other command runs through the single-command overload with the whole script as
            // context. If it returns a SubForm and lines remain, the rest of the script is
            // attached to that form as a DelayEvent with wait 0 and execution stops here; a form
            // from the last line is simply returned.
            returned = ExecuteScript(cmd, popup, scriptArgStrings_, scriptArgInts_, script);
            if ((returned != null) && (i + 1 < script.Length)) {
                returned.delayEvent_ = new game.DelayEvent(
                        GetDelayId(script), i + 1, 0, -1, save_.ints[SAVEI_TALK_CHARA],
                        scriptArgStrings_, scriptArgInts_);
                return returned;
            }
        }
        return returned;
    }

    /**
     * スクリプトを実行
     * @param scr		script
     * @param popup		popup
     * @param args		args　文字
     * @param argi		args　整数
	 * @return 
     */
    public form.SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi) {
        // One command is run without a surrounding script.
        return ExecuteScript(scr, popup, args, argi, (int[][]) null);
    }
}

}
