using UnityEngine;
using System;
using main;
using bririlin;
using bririlin.unity;
using bririlin.unity.ui;
using data;
using com;
using Graphics = bririlin.unity.ui.Graphics;
using Font = bririlin.unity.ui.Font;
namespace form
{
	public partial class SubForm : MyFormBase{
		/// <summary>
		/// Draws the race-entry panel for types 39 and 40; every other type is passed on to DrawCarWindows.
		/// </summary>
		private void DrawEntryWindow(Graphics g)
		{
			Font font	=	g.GetFont();
			if(type_==39 || type_==40){
				data.EntryData entryData =	null;
				// list1_ maps the page number to an index into apdat_.entryData_; when page_ is at
				// or past list1_.Length, entryData stays null and the panel shows the two-line
				// message about no available tournament instead of details.
				if(page_<list1_.Length)entryData	=	apdat_.entryData_[list1_[page_]];
				Boolean grandPrix = false;
				// An entry whose type_ is 1 gets the grand-prix layout; any other value uses the
				// single-race layout further down.
				if(entryData!=null && entryData.type_==1)grandPrix	=	true;
				const	int	FOOTER_HEIGHT	=	21;
				// The body height grows to fit the grand-prix table: for example, 5 circuits give
				// 186+8 = 194, and 6 circuits give 194+16 = 210.
				int	height =	186;
				if(grandPrix){
					height	+=	8;
					if(entryData.circuits_.Length>=6)height	+=	16;
				}
				String head="ﾚｰｽ ｴﾝﾄﾘｰ";
				if(grandPrix)head="ｸﾞﾗﾝﾌﾟﾘ ｴﾝﾄﾘｰ";
				// DrawWindow returns the box edges, which are read through the WNDRET_BOX_*
				// indices; page_ and list1_.Length are passed along with them.
				int[]	pos	=	DrawWindow(g, 218, height, head, 8, 30, FOOTER_HEIGHT, 80, WNDFLAG_BOX, page_, list1_.Length);
				int	x0	=	pos[WNDRET_BOX_LEFT]	+	10;
				int	y	=	GetBoxHeaderY(pos[WNDRET_BOX_TOP]);
				y =GetBoxHeaderY(pos[WNDRET_BOX_TOP]);
				if(entryData!=null){
					if( entryData.highRank_!=-1 &&entryData.highRank_<=2){
						// Each trophy_ owns three consecutive sprites, selected by highRank_ 0..2;
						// for example, trophy_ 2 with highRank_ 1 gives index 7. A highRank_ of -1
						// or above 2 draws nothing.
						int index = entryData.trophy_*3+entryData.highRank_;
						int[] cutPos =   apdat_.resCom_.seb[40].GetSprite(index,0);
						int drawY = y+19-7;
						// The sixth GetSprite value shifts the badge vertically. A value of 8
						// moves it up (12-8)/2 = 2, and a value of 27 moves it down 27-23 = 4;
						// values from 12 to 23 leave it unchanged.
						if(cutPos[5]<12)drawY-=(12-cutPos[5])/2;
						if(cutPos[5]>23)drawY+=(cutPos[5]-23);
						apdat_.resCom_.DrawSeb(g, pos[WNDRET_BOX_LEFT]+7,drawY,40,index);
					}
					
					if(entryData.type_==0){
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(entryData.name_, 120, y, Graphics.HCENTER);
					}
					else{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(entryData.name_, 120, y, Graphics.HCENTER);
					}
				}
				if(entryData!=null && entryData.new_){
					apdat_.resCom_.DrawSeb(g, pos[WNDRET_BOX_LEFT], pos[WNDRET_BOX_TOP]-1, 16);
					list2_[entryData.id_]++;
				}
				// The name above sits at the header Y, so y is reset to the box top plus 8 before
				// the detail rows start.
				y =	pos[WNDRET_BOX_TOP]+8;
				if(entryData==null){
					int yy =	pos[WNDRET_BOX_TOP] +(pos[WNDRET_BOX_BOTTOM]-pos[WNDRET_BOX_TOP])/2;
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("エントリー出来る大会は", 120, yy-18+4, Graphics.HCENTER);
					g.DrawString("開催されていません", 120, yy+2, Graphics.HCENTER);
				}
				else{
					//	レベル
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("ﾚﾍﾞﾙ", x0, y);
					// When En() is true, the level icons start 2 pixels further right.
					int	x2	=	57+(En()?2:0);
					// Each of the four icons covers two level steps, and frame 0 is always drawn
					// under frame r. With level_ 5, level_-1 is 4, so ii 0 and 1 give r=2, ii 2
					// gives r=1, and ii 3 gives r=0.
					for(int ii=0; ii<4; ii++){
						int r	=	0;
						if(ii*2==entryData.level_-1)r=1;
						else if(ii*2<entryData.level_-1)r=2;
						apdat_.resRoom_.DrawSeb(g, x2, y-1, 22,0);
						apdat_.resRoom_.DrawSeb(g, x2, y-1, 22,r);
						x2+=17;
					}
					
					if(grandPrix){
						//	参加団体数
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("参加", 135, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0> ﾁｰﾑ",entryData.entries_), pos[WNDRET_BOX_RIGHT]-10, y, Graphics.HRIGHT);
						//	優勝賞金
						y	+=	18;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("優勝", x0, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(YEN("万",entryData.GetPrize(0)), 125, y, Graphics.HRIGHT);
						//	挑戦状況
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("挑戦", 135, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0>回",entryData.entryCount_), pos[WNDRET_BOX_RIGHT]-10, y, Graphics.HRIGHT);

						// The circuit table sits above the footer area; with fewer than six
						// circuits it moves down 16, matching the 16 rows that were not added to
						// the window height.
						y	=	pos[WNDRET_BOX_BOTTOM]-70;
						y	-=	16	+	13;
						if(entryData.circuits_.Length<6)y	+=	16;
						int	x0_c	=	pos[WNDRET_BOX_LEFT]+10;
						int	x1_c	=	pos[WNDRET_BOX_LEFT]+30;
						int	x2_c	=	pos[WNDRET_BOX_RIGHT]-85;
						int	x3_c	=	pos[WNDRET_BOX_RIGHT]-10;
						//	サーキット
						int	n_c	=	entryData.circuits_.Length;
						Font	f		=	g.GetFont();
						int		fontsz	=	f.GetSize();
						// The smaller size is applied only while the table text is drawn, and the
						// saved size is restored after the loop so later text is unaffected.
						if(En())Lib.SetFontSize(g, f, 10);
						for(int i=0; i<n_c; i++){
							int	yy =	y+16*i;
							// Rows are offset by scrollValue_. Rows whose index runs past the
							// array are skipped, but the grid below is still drawn for all n_c
							// rows.
							int	idx	=	scrollValue_+i;
							if(entryData.circuits_.Length<=idx)continue;
							CircuitData	circuitData	=	apdat_.circuitData_[entryData.circuits_[idx][0]];
							//	行数
							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							if(GameDefines.ISForShenHe)
								g.DrawString("局"+(idx+1), x0_c+5, yy);
							else
								g.DrawString("R"+(idx+1), x0_c+5, yy);
							apdat_.resCom_.DrawSeb(g, x1_c+5, yy, 32,circuitData.icon_,0);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(circuitData.name_, x1_c+25, yy);
							// Road-surface names are read from STATUSNAME starting at index 11,
							// offset by road_.
							String	roadName =	CarData.STATUSNAME[11+circuitData.road_];
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(roadName, x2_c+(x3_c-x2_c)/2, yy, Graphics.HCENTER);
						}
						Lib.SetFontSize(g, f, fontsz);
						g.SetColor(Graphics.GetColorOfRGB(200, 200, 200));
						// There are n_c+1 horizontal lines, spaced 16 apart and 3 pixels above
						// each text row, bounding n_c rows; the four vertical lines split the
						// rank, icon and name, and road columns.
						for(int i=0; i<n_c+1; i++){
							int	yy	=	y+16*i-3;
							g.DrawLine(pos[WNDRET_BOX_LEFT]+10, yy, pos[WNDRET_BOX_RIGHT]-10, yy);
						}
						g.DrawLine(x0_c, y-3, x0_c, y+16*n_c-3);
						g.DrawLine(x1_c, y-3, x1_c, y+16*n_c-3);
						g.DrawLine(x2_c, y-3, x2_c, y+16*n_c-3);
						g.DrawLine(x3_c, y-3, x3_c, y+16*n_c-3);
					}
					//	シングルレース
					else{
						CircuitData	circuitData	=	apdat_.circuitData_[entryData.circuits_[0][0]];
						int	x	=	130;
						//	優勝賞金
						y	+=	18;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("優勝", x0, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(YEN("万",entryData.GetPrize(0)), x-5, y, Graphics.HRIGHT);
						//	挑戦状況
						y	+=	18;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("成績", x0, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0>戦<1>勝",""+entryData.entryCount_+"\t"+entryData.championCount_), x-5, y, Graphics.HRIGHT);
						//	路面
						y	+=	18;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("路面", x0, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(CarData.STATUSNAME[11+circuitData.road_], x-5, y, Graphics.HRIGHT);
						//	時間
						apdat_.resCom_.DrawSeb(g, x+5+5, pos[WNDRET_BOX_TOP]+5+3,AppData.RESCOM_SEB_BEST);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.GetTimeString(circuitData.bestTime_),pos[WNDRET_BOX_RIGHT]-10,pos[WNDRET_BOX_TOP]+5, Graphics.HRIGHT);
						//	コース図
						int	mapWidth	=	55;
						int	mapHeight	=	48;
						// The course map is centred in the area right of the divider at x, and the
						// image for it comes from imgCircuits_ at the same page_.
						int	mapX	=	x+(pos[WNDRET_BOX_RIGHT]-x)/2-mapWidth/2;
						int	mapY =	pos[WNDRET_BOX_TOP]+19;
						Image cirImg =	imgCircuits_[page_];
						int[]	mapInfo	=	apdat_.mapInfo_[circuitData.course_];
						// mapInfo_ entries hold the source x, y, width and height at indices 1..4;
						// the image is centred in the mapWidth by mapHeight area.
						g.DrawImage(cirImg,	mapX+(mapWidth-mapInfo[3])/2, mapY+(mapHeight-mapInfo[4])/2, mapInfo[1], mapInfo[2], mapInfo[3], mapInfo[4]);
						apdat_.resCom_.DrawSeb(g, x+2,y+16-12, 32,apdat_.circuitData_[entryData.circuits_[0][0]].icon_);					
						y	+=	16;
						g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
						g.DrawLine(pos[WNDRET_BOX_LEFT]+2,	y,	pos[WNDRET_BOX_RIGHT]-3,	y);
						g.DrawLine(x,	pos[WNDRET_BOX_TOP]+2,	x,	y);
						
						// The hint text and the talking character appear only when the single race
						// has exactly one circuit.
						if(entryData.circuits_.Length==1){
							y	=	pos[WNDRET_BOX_BOTTOM]-35;
							int	x0_h	=	pos[WNDRET_BOX_LEFT]+40;
							TextLayout.Draw(g, circuitData.hint_, x0_h,	y,	pos[WNDRET_BOX_RIGHT]-10-x0_h, 28, Graphics.GetColorOfRGB(60, 100, 200),Graphics.HRIGHT,0);
							// The animation frame cycles through the sprite's frames using
							// loopCounter_ modulo the frame count.
							apdat_.DrawResident(g, pos[WNDRET_BOX_LEFT]+20,y+16+12, 2, loopCounter_%apdat_.resResident_.seb[2].GetMaxFrame(), apdat_.characters_[0].talk_);
						}	
					}
					y =	GetBoxFooterY(pos[WNDRET_BOX_BOTTOM]);
					// The entry command is drawn only when an entry exists.
					DrawCommand(g, "エントリーする", 120, y, Graphics.HCENTER, true, 10, true, AppData.GetTouchCommandClick());
				}
			}else {
				// Types other than 39 and 40 are handled by DrawCarWindows.
				DrawCarWindows(g);
			}
		}
	}
}
