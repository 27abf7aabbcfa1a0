/*
 * Draws one of several car-related sub-windows, picking the layout from type_. The layouts are car
 * and drive selection (type 31 and TYPE_TAKECARS), the parts list (type 32 and TYPE_TAKEPARTS),
 * the parts or car improvement list (types 35 and 37), the group screens, and the garage, race
 * machine and repair car view; every other type is passed to DrawStaffWindows. Each branch calls
 * DrawWindow first and places everything relative to the box edges in the returned array. It then
 * draws from top to bottom, reusing baseY as a moving cursor. Touch regions are registered through
 * DrawScroll, AddTouch and DrawCommand with codes that carry the row or choice index. English text
 * is often drawn in a smaller font, and the saved size is restored afterwards so later text keeps
 * its normal size.
 */
using System;
using UnityEngine.UI;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using java.lang;
using java.util;
using main;
using game;
using data;

namespace form
{
    public partial class SubForm: MyFormBase
    {
        /// <summary>
        /// Mostly read-only over form and apdat_ state; the only field it assigns is select_, which
        /// is copied from list3_ in the two list branches.
        /// </summary>
        private void DrawCarWindows(bririlin.unity.ui.Graphics g)
        {
	if ( this.type_ == 31 || this.type_ == TYPE_TAKECARS ) {
		//新規にリーグに参加する画面

		CarData carData = null;
		// Stays null for TYPE_TAKECARS, where only the car is chosen from page_.
		DriveData drvData = null;

		if ( this.type_ == 31 ) {
			// list3_[0] is the cursor in the car list list1_ and list3_[1] the cursor in the drive
			// list list2_; each list maps its cursor to an index into apdat_'s data arrays.
			carData = apdat_.carData_[ this.list1_[ this.list3_[ 0 ] ] ];
			drvData = apdat_.driveData_[ this.list2_[ this.list3_[ 1 ] ] ];
		} else {
			//中途編入時の引き継ぐ車種の選択

			carData = apdat_.carData_[ this.list1_[ this.page_ ] ];
		}

		// Two modes share each page: mode_ 0 or 1 shows the car page and 2 or 3 the drive page
		// (for example mode_ 3 gives 3 / 2 = 1). Any other value leaves list null and the header
		// texts empty.
		int selectPage = mode_ / 2;
		int[] list = null;
		string headerText = string.Empty;
		string bigHeader = string.Empty;
		string explain = string.Empty;
		// On the car page drive stays -1, so both GetStatus reads further down use the same
		// arguments as the -1 baseline. Only on the drive page does the chosen drive id produce a
		// second value to compare against.
		int drive = -1;

		if ( selectPage == 0 ) {
			headerText = "車種の選択";
			bigHeader = carData.GetName();
			explain = carData.explain_;
			list = this.list1_;

			if ( this.type_ == TYPE_TAKECARS ) {
				headerText = "引き継ぐ車種の選択";
			}
		} else if ( selectPage == 1 ) {
			headerText = "駆動方式の選択";
			bigHeader = drvData.name_;
			explain = drvData.explain_;
			list = this.list2_;
			drive = drvData.id_;
		}

		int formFlag = WNDFLAG_BOX;
			
		if ( list != null ) {
			if ( this.type_ == TYPE_TAKECARS ) {
				// The counter is 1-based: with list3_[1] = 2 in a five-entry drive list the header
				// ends in "3/5". TAKECARS counts with page_ instead of the list3_ cursor.
				headerText = headerText + " " + ( page_ + 1 ) + "/" + list.Length;
			} else {
				headerText = headerText + " " + ( list3_[ selectPage ] + 1 ) + "/" + list.Length;
			}
			if ( list.Length > 1 ) {
				// Paging arrows are drawn only when there is more than one entry to flip through.
				formFlag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
			}
		}

		// DrawWindow returns an array of box edges indexed by the WNDRET_BOX_* constants, and
		// every later coordinate in this branch is derived from it.
		int[] base2A = DrawWindow( g, 218, 186, headerText, 8, 24, 21, 80, formFlag );
		int baseX = base2A[ WNDRET_BOX_LEFT ] + 10;
		int baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );
		

		int leftSide = 50;

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

		if ( selectPage == 0 ) {
			g.DrawString( "車種", baseX - 5, baseY );
		} else {
			g.DrawString( "駆動", baseX - 5, baseY );
		}

		g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
		g.DrawString( bigHeader, 100, baseY, 2 );
		int fontAdj = 0;
		// In English the level label and value move 8px left.
		if ( En() ) {
			fontAdj = -8;
		}
		apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 70 + fontAdj, baseY, AppData.RESCOM_SEB_LEVEL );
		apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 50 + fontAdj, baseY, 35, carData.level_ );
		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
		g.DrawString( "ﾗﾝｸ", base2A[ WNDRET_BOX_RIGHT ] - 17, baseY, 4 );
		apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 13, baseY, 34, carData.rank_ );
		// The header row used GetBoxHeaderY; the body instead starts 4px below the box top.
		baseY = base2A[ WNDRET_BOX_TOP ] + 4;

		if ( selectPage == 0 ) {
			//車種の場合
			if ( this.type_ == 31 ) {
				// A new league entry paints the car in team 0's colour, while a takeover uses the
				// colour passed in arg1_.
				apdat_.DrawCar( g, baseX + ( leftSide - 10 ) / 2, baseY + 32, carData, 3, apdat_.teamData_[ 0 ].color_, -1, loopCounter_ );
			} else {
				apdat_.DrawCar( g, baseX + ( leftSide - 10 ) / 2, baseY + 32, carData, 3, arg1_, -1, loopCounter_ );
			}
		} else if ( selectPage == 1 ) {
			apdat_.resRoom_.DrawSeb( g, baseX + 8, baseY + 2, 18, drvData.id_ );
		}

		// Puts the right column 5px to the right of the vertical divider drawn at baseX +
		// leftSide.
		int right = baseX + leftSide + 10 - 5;
		int cy = baseY;

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

		// Wraps the explanation into the space between the right column and the box edge, 44px
		// tall, so it ends just above the line drawn 45px below.
		TextLayout.Draw( g, explain, right, cy, base2A[ WNDRET_BOX_RIGHT ] - 5 - right, 44, Graphics.GetColorOfRGB( 60, 100, 200 ), 4, 0 );

		baseY = baseY + 45;

		g.SetColor( Graphics.GetColorOfRGB( 153, 153, 153 ) );
		// The horizontal line separates the explanation from the stats. The vertical line splits
		// the box into the picture and first-stat column on the left and the text column on the
		// right.
		g.DrawLine( base2A[ WNDRET_BOX_LEFT ] + 2, baseY, base2A[ WNDRET_BOX_RIGHT ] - 3, baseY, 1.0f );
		g.DrawLine( baseX + leftSide, base2A[ WNDRET_BOX_TOP ] + 2, baseX + leftSide, base2A[ WNDRET_BOX_BOTTOM ] - 3, 1.0f );
		baseY = baseY + 5;
		
		int right2 = baseX + leftSide;

		// Left-column stats in display order (key 3 first, then 0, 1, 2), one per 17px row.
		int[] stList2 = { 3, 0, 1, 2 };

		for ( int i = 0; i < stList2.Length; i++ ) {
			int cy2 = baseY + i * 17;

			int statKey = stList2[ i ];

			fontAdj = 0;

			// Saves the font size so it can be restored right after the label; in English only the
			// label is shrunk to 10.
			int fsz = g.GetFont( null ).GetSize();
			if ( En() ) {
				fontAdj = -6;
				main.Lib.SetFontSize( g, g.GetFont( null ), 10 );
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( CarData.STATUSNAME2[ statKey ], base2A[ WNDRET_BOX_LEFT ] + 10 + fontAdj, cy2 );
			main.Lib.SetFontSize( g, g.GetFont( null ), fsz );

			// stMe is the status with drive -1 and stTe the status with the chosen drive. A higher
			// stTe is drawn blue with sprite 24 beside it, a lower one red with sprite 25, and an
			// equal one dark with no sprite.
			int stMe = carData.GetStatus( -1, statKey );
			int stTe = carData.GetStatus( drive, statKey );

			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

			if ( stMe < stTe ) {
				g.SetColor( Graphics.GetColorOfRGB( 0, 0, 200 )
				);
			} else if ( stMe > stTe ) {
				g.SetColor( Graphics.GetColorOfRGB( 200, 0, 0 )
				);
			}

			g.DrawString( JString.ValueOf( stTe ), right2 - 4, cy2, 4 );

			if ( stMe < stTe ) {
				apdat_.resCom_.DrawSeb( g, right2 - 3, cy2, 24, 11 );
			} else if ( stMe > stTe ) {
				apdat_.resCom_.DrawSeb( g, right2 - 3, cy2, 25, 11 );
			}
		}

		// Six stats laid out in two columns of three: i / 3 picks the column and i % 3 the row.
		// For example i = 4 lands in column 1, row 1, showing key 12.
		int[] stList = { 4, 5, 6, 11, 12, 13 };

		for ( int i = 0; i < stList.Length; i++ ) {

			// Divides the right column into two areas with a 10px gap; the result is used as a
			// [left, right] pair.
			int[] arA = apdat_.GetEvenlyDivisionArea( baseX + leftSide + 10, base2A[ WNDRET_BOX_RIGHT ] - 10, 10, i / 3, 2 );

			// Pulls the first column's right edge and the second column's left edge both 6px left.
			if ( i / 3 == 0 ) {
				arA[ 1 ] -= 6;
			} else {
				arA[ 0 ] -= 6;
			}

			// Row spacing matches the left column's 17px, so both columns line up.
			int cy2 = baseY + ( i % 3 ) * 17;
			
			int statKey = stList[ i ];
			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( CarData.STATUSNAME2[ statKey ], arA[ 0 ], cy2 );

			int stMe = carData.GetStatus( -1, statKey );
			int stTe = carData.GetStatus( drive, statKey );

			// On the drive page these six stats show only the up or down sprite and no value.
			if ( selectPage == 1 ) {
				//駆動ランク
				if ( stMe < stTe ) {
					apdat_.resCom_.DrawSeb( g, arA[ 1 ] - 10, cy2, 24, 11 );
				} else if ( stMe > stTe ) {
					apdat_.resCom_.DrawSeb( g, arA[ 1 ] - 10, cy2, 25, 11 );
				}
			} else {
				// Key 4 is printed as a number. The other keys (5, 6, 11, 12, 13) go through
				// GetCompatiRank and are shown as a letter from AppData.RANKS.
				if ( statKey == 4 ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

					if ( stMe < stTe ) {
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 255 )
						);
					} else if ( stMe > stTe ) {
						g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 )
						);
					}

					g.DrawString( JString.ValueOf( stTe ), arA[ 1 ], cy2, 4 );
				} else {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 )
					);

					if ( stMe < stTe ) {
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 255 )
						);
					} else if ( stMe > stTe ) {
						g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 )
						);
					}

					g.DrawString( AppData.RANKS[ apdat_.GetCompatiRank( stTe ) ], arA[ 1 ], cy2, 4 );
				}
			}
		}

		// Net step of 49px: three 17px rows (51) minus 2.
		baseY = baseY + 51;

		baseY = baseY - 2;

		g.SetColor( Graphics.GetColorOfRGB( 153, 153, 153 ) );
		g.DrawLine( right2, baseY, base2A[ WNDRET_BOX_RIGHT ] - 3, baseY, 1.0f );

		baseY = baseY + 4;

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
		g.DrawString( "開発費", right2 + 10, baseY );

		// The cost is status 14 read with the current drive, so on the drive page it reflects the
		// chosen drive.
		int expense = carData.GetStatus( drive, 14 );

		g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
		
		// Only for a new entry (type 31) is the cost drawn red, when it exceeds the saved value
		// lngs[0].
		if ( type_ == 31 && ( apdat_.save_.lngs[ 0 ] < expense ) ) {
			g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 ) );
		}
		g.DrawString( YEN( "万", expense ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );

		baseY = GetBoxFooterY( base2A[ WNDRET_BOX_BOTTOM ] );

		g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

		// The same click command is labelled "設定する" for a takeover and "次へ進む" otherwise.
		if ( type_ == TYPE_TAKECARS ) {
			DrawCommand( g, "設定する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		} else {
			DrawCommand( g, "次へ進む", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		}

	} else if ( this.type_ == 32 || this.type_ == TYPE_TAKEPARTS ) {
		//パーツ設定画面

		string headerText = string.Empty;

		if ( this.type_ == 32 ) {
			headerText = "パーツの設定";
		} else {
			headerText = "引き継ぐパーツの設定";
		}

		// qlist1_ holds one parts list per page, and this DrawWindow overload also receives page_
		// and the page count.
		int[] base2A = DrawWindow( g, 218, 186, headerText, 8, 24, 21, 80, WNDFLAG_BOX, page_, qlist1_.Length );
		int baseX = base2A[ WNDRET_BOX_LEFT ] + 10;
		int baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		// An entry of -1 in the page's list is the row for removing the part.
		int[] list = qlist1_[ page_ ];

		PartsData currentData = null; 

		// arg1_ of -1 means nothing is currently fitted, so no row gets the current-part
		// highlight.
		if ( this.arg1_ != -1 ) {
			currentData = apdat_.partsData_[ this.arg1_ ];
		}

		// The cursor is taken from list3_[page_] on every draw, so each page keeps its own
		// selected row.
		select_ = list3_[ page_ ];
		// The scroll shows five visible rows; the code passed to it shares the 0x110000 prefix
		// that the row touches below use.
		DrawScroll( g, base2A, list.Length, 5, 0, 0x110000 | select_ );

			baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

			// A page whose list1_ entry is -1 has no parts type, so its header shows no icon or
			// name.
			if ( list1_[ page_ ] == -1 ) {
				//無し
			} else {
				PartsTypeData ptData = apdat_.partsTypeData_[ list1_[ page_ ] ];

				apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_LEFT ], baseY - 2, 8, ptData.icon_ );

				g.DrawString( ptData.name_, base2A[ WNDRET_BOX_LEFT ] + 20, baseY );	
			}

			// Column headings for level, rank and cost, aligned with the per-row values drawn
			// below.
			apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 58 - 36, baseY, AppData.RESCOM_SEB_LEVEL );

			g.DrawString( "ﾗﾝｸ", base2A[ WNDRET_BOX_RIGHT ] - 55 + ( !En() ? 0 : 8 ), baseY, 4 );

			g.DrawString( "費用", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );

			baseY = base2A[ WNDRET_BOX_TOP ] + 7;
			
		// Draws up to five rows starting at scrollValue_ and stops at the end of the list. For
		// example, scrollValue_ 3 with six entries draws rows 3 to 5.
		for ( int i = scrollValue_; i < scrollValue_ + 5; i++ ) {

			if ( i >= list.Length ) {
				break;
			}

			PartsData data = null;

			if ( list[ i ] != -1 ) {
				data = apdat_.partsData_[ list[ i ] ];
			}

			int x1 = baseX + 20;

			// The highlights apply only to type 32. Cyan marks the fitted part by id, and green
			// marks parts of the same type that pass CheckType(2). Because the green fill comes
			// later it paints over the cyan, and the orange selection fill below covers both.
			if ( type_ == 32 ) {
				if ( currentData != null && data != null && data.id_ == currentData.id_ ) {
					g.SetColor( Graphics.GetColorOfRGB( 200, 255, 255 ) );
					g.FillRect( x1, baseY - 1, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - x1 + 1, 14 );
				}

				if ( currentData != null && data != null && data.type_ == currentData.type_ && data.CheckType( 2 ) ) {
					g.SetColor( Graphics.GetColorOfRGB( 200, 255, 200 ) );
					g.FillRect( x1, baseY - 1, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - x1 + 1, 14 );
				}
			}

			if ( select_ == i ) {
				g.SetColor( Graphics.GetColorOfRGB( 255, 153, 0 ) );
				g.FillRect( x1, baseY - 1, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - x1 + 1, 14 );
			}

			// The touch area matches the row rectangle, and its code is 0x110000 OR'd with the row
			// index.
			surface.GameView.AddTouch( g, 11, x1, baseY - 1, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - x1 + 1, 14, 0x110000 | i, TouchOption.Create( 16 ) );

			if ( data == null ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( "パーツを外す", base2A[ WNDRET_BOX_LEFT ] + ( base2A[ WNDRET_BOX_RIGHT ] - base2A[ WNDRET_BOX_LEFT ] ) / 2, baseY, 2 );

			} else {
				apdat_.resCom_.DrawSeb( g, baseX, baseY - 2, 8, apdat_.partsTypeData_[ data.type_ ].icon_ );

				// Parts with levelMax_ 0 show a dash instead of a level number.
				if ( data.levelMax_ == 0 ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "－", base2A[ WNDRET_BOX_RIGHT ] - 90, baseY );
				} else {
					apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 90, baseY, 35, data.level_ );
				}

				apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 68, baseY, 34, data.rank_ );

				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( data.GetName(), baseX + 25, baseY );

				Font font = g.GetFont( null );
				int fsz = font.GetSize();
				if ( En() ) {
					main.Lib.SetFontSize( g, font, 10 );
				}
				// In English the cost alone uses font size 10, and the saved size is put back
				// right after.
				g.DrawString( YEN( "万", data.cost_ ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
				main.Lib.SetFontSize( g, font, fsz );

			}

			if ( select_ == i ) {
				apdat_.resCom_.seb[ 1 ].Draw( g, baseX - 10, baseY + 6, apdat_.resCom_.img );
			}

			// Rows are 16px apart, leaving 2px between the 14px highlight bars.
			baseY = baseY + 16;
		}

		// The detail pane for the selected entry starts 36px above the box bottom.
		baseY = base2A[ WNDRET_BOX_BOTTOM ] - 36;		


		g.SetColor( Graphics.GetColorOfRGB( 153, 153, 153 ) );
		g.DrawLine( base2A[ WNDRET_BOX_LEFT ] + 2, baseY, base2A[ WNDRET_BOX_RIGHT ] - 3, baseY, 1.0f );
		baseY = baseY + 4;

			PartsData data2 = null;

			// This reads the same entry as list[select_]; a -1 entry leaves data2 null and skips
			// the detail pane.
			if ( qlist1_[ page_ ][ select_ ] != -1 ) {
				data2 = apdat_.partsData_[ qlist1_[ page_ ][ select_ ] ];
			}

			
			if ( data2 != null ) {
				int[] performance = data2.GetPerformance( true );

				// The first element, -1, reserves a cell for the parts type name. After it come
				// the indices of performance entries that are non-zero and whose PERPARAMS[i][1]
				// is non-zero.
				Vector shownStats = new Vector();

				shownStats.AddElement( new JInteger( -1 ) );

				for ( int i = 0; i < performance.Length; i++ ) {

					if ( performance[ i ] == 0 || PartsData.PERPARAMS[ i ][ 1 ] == 0 ) {
						continue;
					}
					
					if ( performance[ i ] != 0 ) {
						shownStats.AddElement( new JInteger( i ) );
					}
				}

				// Columns per row by entry count: 1 gives 1, 2 gives 2, 3 gives 3, 4 gives a 2 by
				// 2 grid, and 5 or more give 3. For example five entries give 3 columns over two
				// rows.
				int maxRowNum = 0;

				if ( shownStats.Size() == 1 ) {
					maxRowNum = 1;
				} else if ( shownStats.Size() == 2 ) {
					maxRowNum = 2;
				} else if ( shownStats.Size() == 3 ) {
					maxRowNum = 3;
				} else if ( shownStats.Size() == 4 ) {
					maxRowNum = 2;
				} else {
					maxRowNum = 3;
				}

				for ( int i = 0; i < shownStats.Size(); ++i ) {

					// i % maxRowNum picks the column and i / maxRowNum the row, with rows 16px
					// apart.
					int[] ar = apdat_.GetEvenlyDivisionArea( base2A[ WNDRET_BOX_LEFT ] + 10, base2A[ WNDRET_BOX_RIGHT ] - 10, 10, i % maxRowNum, maxRowNum );
					int stat = ( ( JInteger )shownStats.ElementAt( i ) ).IntValue();
					int py = baseY + i / maxRowNum * 16;

					if ( stat == -1 ) {
						g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
						g.DrawString( data2.GetPartsType().name_, ar[ 0 ] + ( ar[ 1 ] - ar[ 0 ] ) / 2, py, 2 );

					} else {

						string statName = PartsData.PERNAMES[ stat ];
						int statValue = performance[ stat ];

						Font font = g.GetFont( null );
						int originSize = font.GetSize();
						int adj2 = 0;
						// Only road-type stat names are shrunk to 10 in English, and they are
						// drawn 1px lower.
						if ( En() && PartsData.IsRoadType( statName ) ) {
							main.Lib.SetFontSize( g, font, 10 );
							adj2 = 1;
						}
						
						g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
						g.DrawString( statName, ar[ 0 ], py + adj2 );

						// Estimated width is the label width plus 6px per digit, plus 6 more when
						// the value is positive. If that is wider than the cell, the right anchor
						// moves out so the number does not overlap the label.
						int width = g.GetFont( null ).StringWidth( statName ) + StringEx.Length( JString.ValueOf( statValue ) ) * ( 6 ) + ( statValue > 0 ? 6 : 0 );

						if ( width > ( ar[ 1 ] - ar[ 0 ] ) ) {
							ar[ 1 ] = ar[ 0 ] + width;
						}

						main.Lib.SetFontSize( g, font, originSize );

						g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 )
						);

						// Negative values are drawn red and other values dark.
						if ( statValue != 0 ) {
							if ( statValue > 0 ) {
								g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 )
								);
							} else {
								g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 )
								);
							}
						}

						g.DrawString( JString.ValueOf( statValue ), ar[ 1 ], py, 4 );
					}
				}

				// The explanation only appears when all cells fit on one row (three or fewer),
				// because it uses the second row at baseY + 16.
				if ( StringEx.Length( data2.explain_ ) > 0 && shownStats.Size() <= 3 ) {
					g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
					g.DrawString2( data2.explain_, 120, baseY + 16, 2 );
				}
			}

		baseY = GetBoxFooterY( base2A[ WNDRET_BOX_BOTTOM ] );

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

		// Footer hint, checked in order: takeover first, then no part selected (remove), then
		// below max level (shows experience still needed), then levelled parts at max, and finally
		// parts without levels (equip).
		if ( this.type_ == TYPE_TAKEPARTS ) {
			g.DrawString( "タッチで引き継ぎ設定します", 120, baseY, 2 );
		} else if ( data2 == null ) {
			g.DrawString( "タッチでパーツを外します", 120, baseY, 2 );
		} else if ( data2.level_ < data2.levelMax_ ) {
			// The <0> placeholder is filled with the experience still needed: GetLevelExp() minus
			// exp_.
			g.DrawString2( LT( "次のレベルまで <co=30,30,30><0></co> の経験値", data2.GetLevelExp() - data2.exp_ ), 120, baseY, 2 );
		} else if ( data2.levelMax_ > 0 ) {
			g.DrawString( "このパーツは最大レベルです", 120, baseY, 2 );
		} else {
			g.DrawString( "タッチでパーツを装着します", 120, baseY, 2 );
		}

	} else if ( this.type_ == 35 || this.type_ == 37 ) {
		// 35 : パーツ改良
		// 37 : 車種改良


		int formFlag = WNDFLAG_BOX;
		string headerText = string.Empty;

		// Type 35 pages through qlist1_ with arrows and a counter; type 37 has a single car list
		// in list1_.
		if ( this.type_ == 35 ) {
			headerText = "パーツの改良 " + ( page_ + 1 ) + "/" + qlist1_.Length;
			formFlag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;

		} else if ( this.type_ == 37 ) {
			headerText= "車種の改良";
		}

		int[] base2A = DrawWindow( g, 218, 186, headerText, 8, 24, 21, 80, formFlag );
		int baseX = base2A[ WNDRET_BOX_LEFT ] + 10;
		int baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		int[] list = this.list1_;

		if ( this.type_ == 35 ) {
			list = qlist1_[ page_ ];

			select_ = list3_[ page_ ];
		}

		// The two types use different touch prefixes, 0x110000 with the index for parts and
		// 0x20000 for cars, and the row AddTouch calls below mirror them.
		if ( this.type_ == 35 ) {

			DrawScroll( g, base2A, list.Length, 6, 0, 0x110000 | select_ );
		} else {

			DrawScroll( g, base2A, list.Length, 6, 0, 0x20000 );
		}

		baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

		if ( type_ == 37 ) {
			//車両一覧
			g.DrawString( "車種の一覧", base2A[ WNDRET_BOX_LEFT ] + 5, baseY );

		} else {
			if ( list1_[ page_ ] == -1 ) {
				//無し
				g.DrawString( "パーツの一覧", base2A[ WNDRET_BOX_LEFT ] + 5, baseY );

			} else {
				//特定パーツボタン
				PartsTypeData ptData = apdat_.partsTypeData_[ list1_[ page_ ] ];

				apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_LEFT ], baseY - 2, 8, ptData.icon_ );

				g.DrawString( ptData.name_, base2A[ WNDRET_BOX_LEFT ] + 20, baseY );	
			}
		}

		g.DrawString( "ﾗﾝｸ", base2A[ WNDRET_BOX_RIGHT ] - 58, baseY, 4 );

		{
			Font font = g.GetFont( null );
			int fsz = font.GetSize();

			int fontAdj = 8;
			if ( En() ) {
				main.Lib.SetFontSize( g, font, 10 );
			}
			// In English the ratio heading is drawn in size 10, 1px lower.
			g.DrawString( "改良率", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY + ( !En() ? 0 : 1 ), 4 );
			main.Lib.SetFontSize( g, font, fsz );
		}

		baseY = base2A[ WNDRET_BOX_TOP ] + 9;

		// With an empty list the loop below draws nothing, so this message fills the box.
		if ( list.Length == 0 ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			g.DrawString( "パーツを持っていません", 120, baseY, 2 );
		}

		// Up to six rows from scrollValue_, 19px apart.
		for ( int i = scrollValue_; i < scrollValue_ + 6; i++ ) {

			if ( i >= list.Length ) {
				break;
			}

			if ( select_ == i ) {
				g.SetColor( Graphics.GetColorOfRGB( 255, 153, 0 ) );
				g.FillRect( baseX - 1, baseY - 2, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - baseX + 1, 16 );
			}
			if ( type_ == 35 ) {
				surface.GameView.AddTouch( g, 11, baseX - 1, baseY - 2, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - baseX + 1, 16, 0x110000 | i, TouchOption.Create( 16 ) );
			} else {
				surface.GameView.AddTouch( g, 11, baseX - 1, baseY - 2, ( base2A[ WNDRET_BOX_RIGHT ] - 10 ) - baseX + 1, 16, 0x20000 | i, TouchOption.Create( 16 ) );
			}

			if ( type_ == 35 ) {
				//パーツ

				PartsData data = apdat_.partsData_[ list[ i ] ];

				apdat_.resCom_.DrawSeb( g, baseX, baseY - 2, 8, apdat_.partsTypeData_[ data.type_ ].icon_ );

				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

				// When GetTunePartsGroup returns anything other than -1, the name is greyed and
				// "改良中" replaces the tune percentage.
				if ( apdat_.GetTunePartsGroup( data.id_ ) != -1 ) {
					g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 ) );
				}

				g.DrawString( data.GetName(), baseX + 25, baseY );

				apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 70, baseY, 34, data.rank_ );

				if ( apdat_.GetTunePartsGroup( data.id_ ) == -1 ) {
					g.DrawString( ( data.GetTuneRatio() ) + "%", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
				} else {
					g.DrawString( "改良中", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
				}

			} else {
				//車両

				CarData data = apdat_.carData_[ list[ i ] ];

				// Car rows all use the same fixed icon, 31, instead of a per-type icon.
				apdat_.resCom_.DrawSeb( g, baseX, baseY - 2, 8, 31 );

				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

				// Works like the parts rows, but checks GetTuneCarGroup for the car id.
				if ( apdat_.GetTuneCarGroup( data.id_ ) != -1 ) {
					g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 ) );
				}

				g.DrawString( data.GetName(), baseX + 25, baseY );

				apdat_.resCom_.DrawSeb( g, base2A[ WNDRET_BOX_RIGHT ] - 70, baseY, 34, data.rank_ );

				if ( apdat_.GetTuneCarGroup( data.id_ ) == -1 ) {
					g.DrawString( ( data.GetTuneRatio() ) + "%", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
				} else {
					g.DrawString( "改良中", base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
				}

			}

			if ( select_ == i ) {
				apdat_.resCom_.seb[ 1 ].Draw( g, baseX - 10, baseY + 6, apdat_.resCom_.img );
			}

			baseY = baseY + 19;
		}

		{

			baseY = GetBoxFooterY( base2A[ WNDRET_BOX_BOTTOM ] );

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

			if ( type_ == 35 ) {
				g.DrawString( "改良すると性能が向上します", 120, baseY, 2 );
			} else if ( type_ == 37 ) {
				g.DrawString( "どの車種を改良しましょう", 120, baseY, 2 );
			}
		}

	} else if ( this.type_ == TYPE_GROUPINFO && this.scrollValue_ == 0 || this.type_ == TYPE_RESEARCH_GROUP || this.type_ == TYPE_DEVCAR_GROUP || this.type_ == TYPE_TUNEUP_GROUP || this.type_ == TYPE_RACE_GROUP || this.type_ == TYPE_EMPROY_GROUP || this.type_ == TYPE_DEVPARTS_GROUP ) {

		// Because && binds tighter than ||, TYPE_GROUPINFO reaches this branch only when
		// scrollValue_ is 0; the other group types enter at any scroll value.
		Group group = null;
		string bigHeader = null;
		int formFlag = WNDFLAG_BOX;

		// The group comes from value1_ for group info, from list1_[page_] for race entry, and
		// directly from page_ for the other group types.
		if ( type_ == TYPE_GROUPINFO ) {
			group = apdat_.groups_[ value1_ ];
			bigHeader = group.GetName();

			if ( group.driver_ != -1 ) {
				bigHeader = bigHeader + " - " + apdat_.characters_[ group.driver_ ].name_;
			}
		} else if ( type_ == TYPE_RACE_GROUP ) {
			group = apdat_.groups_[ list1_[ page_ ] ];

			bigHeader = LT( "出場するグループ " ) + ( page_ + 1 ) + "/" + list1_.Length;

			if ( list1_.Length > 1 ) {
				formFlag = formFlag | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
			}
		} else {
			group = apdat_.groups_[ page_ ];
			
			if ( type_ == TYPE_RESEARCH_GROUP ) {
				bigHeader = "研究する";
			} else if ( type_ == TYPE_DEVCAR_GROUP ) {
				bigHeader = "開発する";
			} else if ( type_ == TYPE_TUNEUP_GROUP ) {
				bigHeader = "改良する";
			} else if ( type_ == TYPE_EMPROY_GROUP ) {
				bigHeader = "配属する";
			} else if ( type_ == TYPE_DEVPARTS_GROUP ) {
				bigHeader = "開発する";
			}
			// Builds a header such as "...グループ  1/3" for page_ 0 of three groups.
			bigHeader = LT( bigHeader ) + LT( "グループ " ) + " " + JString.ValueOf( page_ + 1 ) + "/" + JString.ValueOf( apdat_.groups_.Length );

			if ( apdat_.groups_.Length > 1 ) {
				formFlag = formFlag | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
			}
		}

		int height =186;

		//開発の場合高さを変更
		if ( type_ == TYPE_DEVCAR_GROUP ) {
			// The car development screen is 18px shorter than the other group windows.
			height = height - 18;
		}

		int footer = 37;

		//成績・ｽﾎﾟﾝｻｰ獲得
		if ( type_ == TYPE_GROUPINFO && scrollValue_ == 1 ) {
			footer = 8;
		}

		int[] base2A = DrawWindow( g, 218, height, bigHeader, 8, 8, footer, 80, formFlag );

		if ( type_ == TYPE_GROUPINFO ) {
			// Group info has two scroll pages with one visible at a time.
			DrawScroll( g, base2A, 2, 1, 0, 0x20000 );
		}

		int baseX = base2A[ WNDRET_BOX_LEFT ] + 10;
		int baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		// The member row is laid out from 7px below the box top; the earlier GetBoxHeaderY results
		// are replaced here.
		baseY = base2A[ WNDRET_BOX_TOP ] + 7;

		{
			// Mechanics normally use body 8 with its animated frame. While the group is occupied
			// they switch to body 14, alternating frames 4 and 5 every BODY_PARAMS[14][1] ticks of
			// loopCounter_.
			int mechanicBody = 8;
			int mechanicFrame = apdat_.GetBodyFrame( 8, loopCounter_ );

			if ( group.CheckWorkOccupy() ) {
				mechanicBody = 14;
				mechanicFrame = 4 + ( loopCounter_ / AppData.BODY_PARAMS[ mechanicBody ][ 1 ] ) % 2;

			}

			// One slot more than GetMechanicMax(): slot 0 is the driver and the rest are
			// mechanics.
			int slotCount = apdat_.GetMechanicMax() + 1;

			for ( int i = 0; i < slotCount; i++ ) {

				// Slots are centred on x 120 with a 27px step. For example four slots give 120 -
				// 81/2 = 80, so they sit at 80, 107, 134 and 161.
				int px = 120 - ( slotCount - 1 ) * 27 / 2 + i * 27;

				int py2 = baseY + 30;

				// Slot 0 uses backdrop frame 1 and mechanic slots use frame 0.
				apdat_.resRoom_.DrawSeb( g, px + 4, py2, 19, i == 0 ? 1 : 0 );

				if ( i == 0 ) {
					int driver = group.driver_;

					if ( driver != -1 ) {
						apdat_.DrawHuman( g, px, py2, 1, apdat_.GetBodyFrame( 1, loopCounter_ ), driver, 8, -1, apdat_.teamData_[ 0 ].color_ );
					}

				} else {
					// Slots past the number of mechanics keep only their backdrop.
					if ( i - 1 < group.mechanic_.Size() ) {
						int mechanic = ( ( JInteger )group.mechanic_.ElementAt( i - 1 ) ).IntValue();

						apdat_.DrawHuman( g, px, py2, mechanicBody, mechanicFrame, mechanic, 8, -1, apdat_.teamData_[ 0 ].color_ );
					}
				}
			}
		}

		baseY = baseY + 26 + 2 + 5;

		g.SetColor( Graphics.GetColorOfRGB( 153, 153, 153 ) );
		g.DrawLine( base2A[ WNDRET_BOX_LEFT ] + 2, baseY, base2A[ WNDRET_BOX_RIGHT ] - 3, baseY, 1.0f );

		baseY = baseY + 6;

		//タイトルが成績の場合
		if ( type_ != TYPE_DEVCAR_GROUP ) {
			Font font = g.GetFont( null );
			int fsz = font.GetSize();
			if ( En() ) {
				main.Lib.SetFontSize( g, font, 10 );
			}
			Character driver = null;

			if ( group.driver_ != -1 ) {
				driver = apdat_.characters_[ group.driver_ ];
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "成績", base2A[ WNDRET_BOX_LEFT ] + 10, baseY );

			if ( driver != null ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( LT( "<0>戦<1>勝", driver.entryCount_ + "\t" + driver.entryWin_ ), 115, baseY, 4 );
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "ｽﾎﾟﾝｻｰ獲得", 125, baseY );

			if ( driver != null ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( JString.ValueOf( driver.sponsorPoint_ ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
			}

			baseY = baseY + 18;

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

			// Once the prize total reaches 1,000,000, the label moves 6px left to make room for
			// the longer amount.
			if ( driver != null && driver.prizeTotal_ >= 1000000 ) {
				g.DrawString( "賞金", base2A[ WNDRET_BOX_LEFT ] + 4, baseY );
			} else {
				g.DrawString( "賞金", base2A[ WNDRET_BOX_LEFT ] + 10, baseY );
			}


			if ( driver != null ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( YEN( "万", driver.prizeTotal_ ), 115, baseY, 4 );
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "更新料", 125, baseY );


			if ( driver != null ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( YEN( "万", driver.GetReContractCost() ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
			}

			main.Lib.SetFontSize( g, font, fsz );
		}

		if ( type_ == TYPE_GROUPINFO ) {
			baseY = base2A[ WNDRET_BOX_BOTTOM ] - 20 - 20;

			int percent = -1;

			// For work 4 the percentage is current durability over GetStatus(3). For other
			// non-zero work it is mecTime_ over mecMaxTime_, so 30 of 120 gives 25. Work 0 leaves
			// it at -1, and it is never shown.
			if ( group.mecWork_ == 4 ) {
				percent = ( group.car_.durability_ * 100 ) / group.car_.GetStatus( 3 );
			} else if ( group.mecWork_ != 0 ) {
				percent = ( group.mecTime_ * 100 ) / group.mecMaxTime_;
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

			Font font2 = g.GetFont( null );
			int fsz2 = font2.GetSize();
			if ( En() ) {
				main.Lib.SetFontSize( g, font2, 10 );
			}

			// Idle groups show the waiting message only if they have members. Work 6, 5, 1, 3 and
			// 4 each show their own progress line, and work 2 has no line here.
			if ( group.mecWork_ == 0 ) {

				if ( group.GetMemberNum() > 0 ) {
					g.DrawString( "修理優先で待機しています", 120, baseY, 2 );
				}

			} else if ( group.mecWork_ == 6 ) {

				g.DrawString2( LT( "<0>の改良 <co=1e1e1e><1>%</co> 完了", apdat_.partsData_[ group.mecParts_ ].name_ + "\t" + percent ), 120, baseY, 2 );

			} else if ( group.mecWork_ == 5 ) {

				g.DrawString2( LT( "<0>の改良 <co=1e1e1e><1>%</co> 完了", apdat_.carData_[ group.mecCar_ ].name_ + "\t" + percent ), 120, baseY, 2 );

			} else if ( group.mecWork_ == 1 ) {

				g.DrawString2( LT( "<0>の開発 <co=1e1e1e><1>%</co> 完了", group.car_.GetData().name_ + "\t" + percent ), 120, baseY, 2 );

			} else if ( group.mecWork_ == 3 ) {
				g.DrawString2( LT( "<0>の研究 <co=1e1e1e><1>%</co> 完了", apdat_.itemData_[ group.mecResearch_ ].name_ + "\t" + percent ), 120, baseY, 2 );
			} else if ( group.mecWork_ == 4 ) {

				g.DrawString2( LT( "<0>の修理 <co=1e1e1e><1>%</co> 達成", group.car_.name_ + "\t" + percent ), 120, baseY, 2 );
			}
			
			main.Lib.SetFontSize( g, font2, fsz2 );
			baseY = base2A[ WNDRET_BOX_BOTTOM ] - 36 - 2;

		}

			// Assignment screens show one status line: red when there are no members, an estimate
			// when the group is free, and red text naming the current work when it is busy.
			if ( type_ == TYPE_RESEARCH_GROUP || type_ == TYPE_DEVCAR_GROUP || type_ == TYPE_TUNEUP_GROUP || type_ == TYPE_DEVPARTS_GROUP ) {

				Font font2 = g.GetFont( null );
				int fsz2 = font2.GetSize();
				if ( En() ) {
					main.Lib.SetFontSize( g, font2, 10 );
				}

				baseY = base2A[ WNDRET_BOX_BOTTOM ] - 20 - 20;

				if ( group.GetMemberNum() == 0 ) {
					g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 ) );
					g.DrawString( "メンバーがいません", 120, baseY, 2 );

				} else if ( group.CheckWorkOccupy() == false ) {

					string goal = null;
					int weeks = 0;

					if ( type_ == TYPE_RESEARCH_GROUP ) {
						//研究をするときの日数を表示。
						goal = "研究完了";
						// The research estimate is based on the form's itemData_.
						weeks = group.GetEstimateWeek( itemData_ );

					} else if ( type_ == TYPE_DEVCAR_GROUP ) {
						//開発をするときの日数を表示。
						//（「〜完了」はなし）
						CarData car = apdat_.carData_[ this.arg1_ ];

						g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
						g.DrawString( ( group.GetMemberNum() != 1 ? "私達" : "私" ) + "の技術力で開発するなら、", 120, baseY - 18, 2 );

						g.DrawString( group.GetDevelopComment( car.rank_, false ), 120, baseY, 2 );

					} else if ( type_ == TYPE_TUNEUP_GROUP ) {
						//改良をするときの日数を表示。
						goal = "完成";

						// Tune-up estimates use partsData_ when it is set, and otherwise carData_
						// with arg1_.
						if ( this.partsData_ != null ) {
							weeks = group.GetEstimateWeek( this.partsData_ );
						} else {
							weeks = group.GetEstimateWeek( this.carData_, this.arg1_ );
						}
					}
					// Parts development never sets goal, so for it nothing more is drawn on this
					// line.
					if ( goal != null ) {
						g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
						g.DrawString2( LT( "<0>まで約 <co=3c64c8><1>週間</co>必要です", LT( goal ) + "\t" + weeks ), 120, baseY, 2 );
					}

				} else {
					// Work values not listed here leave the message empty.
					string message = string.Empty;

					if ( group.mecWork_ == 1 ) {

						message = "マシンを開発しています";

					} else if ( group.mecWork_ == 3 ) {

						message = "研究しています";

					} else if ( group.mecWork_ == 6 ) {

						message = "パーツを改良しています";

					} else if ( group.mecWork_ == 5 ) {

						message = "車種を改良しています";

					} else if ( group.mecWork_ == 2 ) {

						message = "パーツを組み込んでいます";
					} 

					g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 ) );
					g.DrawString( message, 120, baseY, 2 );
				}

				main.Lib.SetFontSize( g, font2, fsz2 );

			}

		// The command row sits 20px above the box bottom.
		baseY = base2A[ WNDRET_BOX_BOTTOM ] - 20;

		if ( type_ == TYPE_GROUPINFO ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

			if ( group.driver_ == -1 ) {
				g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 )
				);
			}

			string[] labels = { "訓練する", "修理の指示" };
			
			for ( int i = 0; i < 2; i++ ) {

				int[] ar = apdat_.GetEvenlyDivisionArea( base2A[ WNDRET_BOX_LEFT ] + 10, base2A[ WNDRET_BOX_RIGHT ] - 10, 10, i, labels.Length );

				// Both buttons are disabled when the group has no members. Training also needs a
				// driver, and repair needs at least one car from GetRepairCars and a free group.
				// Disabled buttons are drawn grey but still register the same touch code.
				bool ok = true;

				if ( group.GetMemberNum() == 0 ) {
					ok = false;
				} else if ( i == 0 && group.driver_ == -1 ) {
					ok = false;
				} else if ( i == 1 && ( apdat_.GetRepairCars() == 0 || group.CheckWorkOccupy() == true ) ) {
					ok = false;
				}

				if ( ok ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					// value3_ is the highlighted button index, either 0 or 1.
					DrawCommand( g, labels[ i ], ar[ 0 ] + ( ar[ 1 ] - ar[ 0 ] ) / 2, baseY, 2, i == this.value3_, 5, i == this.value3_, AppData.GetTouchCommandDLGSelect( 0xE0000, i ) );
				} else {
					g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 ) );
					DrawCommand( g, labels[ i ], ar[ 0 ] + ( ar[ 1 ] - ar[ 0 ] ) / 2, baseY, 2, i == this.value3_, 5, i == this.value3_, Graphics.GetColorOfRGB( 128, 128, 128 ), AppData.GetTouchCommandDLGSelect( 0xE0000, i ) );
				}
			}

		} else if ( type_ == TYPE_RACE_GROUP ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			DrawCommand( g, "設定する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		} else if ( type_ == TYPE_EMPROY_GROUP ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			DrawCommand( g, "配属する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		} else if ( type_ == TYPE_DEVPARTS_GROUP ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			DrawCommand( g, "設定する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		} else {
			string label = string.Empty;

			if ( this.type_ == TYPE_RESEARCH_GROUP ) {
				label = "研究を開始する";
			} else if ( this.type_ == TYPE_DEVCAR_GROUP ) {
				label = "開発スタート";
			} else if ( this.type_ == TYPE_TUNEUP_GROUP ) {
				label = "改良を開始する";
			}

			// The start command is greyed when the group has no members or is busy, but it is
			// drawn with its touch in either case.
			if ( group.GetMemberNum() > 0 && group.CheckWorkOccupy() == false ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 )
				);
			} else {
				g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 )
				);
			}
			DrawCommand( g, label, 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		}

		baseY = GetBoxFooterY( base2A[ WNDRET_BOX_BOTTOM ] );

		// The member status grid has three columns and 18px rows below the footer line; for
		// example i = 4 sits in column 1, row 1.
		for ( int i = 0; i < Character.MAIN_STATUS.Length; i++ ) {

			int[] ar = apdat_.GetEvenlyDivisionArea( base2A[ WNDRET_BOX_LEFT ] + 10, base2A[ WNDRET_BOX_RIGHT ] - 10, 10, i % 3, 3 );

			int py = baseY + ( i / 3 ) * 18;

			int mst = Character.MAIN_STATUS[ i ];

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			
			Font font3 = g.GetFont( null );
			int fsz3 = font3.GetSize();
			int adj3 = 0;
			// In English labels use font size 11, the first column moves 4px left and the numbers
			// move 4px right.
			if ( En() ) {
				main.Lib.SetFontSize( g, font3, 11 );
				if ( i % 3 == 0 ) {
					adj3 = -4;
				}
			}

			g.DrawString( Character.STATUSNAME[ mst ], ar[ 0 ] + adj3, py );

			main.Lib.SetFontSize( g, font3, fsz3 );

			int adj4 = 0;
			if ( En() ) {
				adj4 = 4;
			}

			apdat_.DrawNumImage( g, AppData.RESCOM_SEB_NUM17, group.GetStatus( mst ), ar[ 1 ] + adj4, py + 2 );

		}

	} else if ( this.type_ == TYPE_GARAGE || this.type_ == TYPE_RACE_MACHINE || this.type_ == TYPE_REPAIR_CAR ) {
		string headerText = string.Empty;

		if ( type_ == TYPE_GARAGE ) {
			headerText = "ガレージ";
		} else if ( type_ == TYPE_RACE_MACHINE ) {
			headerText = "出場するマシン";
		} else if ( type_ == TYPE_REPAIR_CAR ) {
			headerText = "修理するマシン";
		}

		// Window height is 178, paged over list1_ with one garage slot per page.
		int[] base2A = DrawWindow( g, 218, 178, headerText, 8, 24, 21, 80, WNDFLAG_BOX, page_, list1_.Length );
		int baseX = base2A[ WNDRET_BOX_LEFT ] + 10;
		int baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		// A null car means the garage slot is empty.
		Car car = apdat_.garage_[ list1_[ page_ ] ];

		baseY = GetBoxHeaderY( base2A[ WNDRET_BOX_TOP ] );

		g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
		// Garage slot numbers are shown starting at 1.
		g.DrawString( LT( "第 <0>車庫", list1_[ page_ ] + 1 ), base2A[ WNDRET_BOX_LEFT ] + 5, baseY );

		g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

		if ( car != null ) {
			g.DrawString( car.name_, 135, baseY, 2 );
			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

			string language = Language.GetLanguageCode();

			// For the zh-CN language code the drive name is drawn at font size 8 and the size is
			// then restored.
			if ( "zh-CN".Equals( language ) ) {
				Font font = g.GetFont( null );
				int fsz = font.GetSize();
				main.Lib.SetFontSize( g, font, 8 );
				g.DrawString( apdat_.driveData_[ car.drive_ ].name_, base2A[ WNDRET_BOX_RIGHT ] - 5, baseY, 4 );
				main.Lib.SetFontSize( g, font, fsz );
			} else 
				g.DrawString( apdat_.driveData_[ car.drive_ ].name_, base2A[ WNDRET_BOX_RIGHT ] - 5, baseY, 4 );
		} else {
			g.DrawString( "空き", 135, baseY, 2 );
		}

		// The second scroll page, with sell, analyze and paint, exists only in the garage view for
		// cars in state 0.
		if ( type_ == TYPE_GARAGE && car != null && car.state_ == 0 ) {
			DrawScroll( g, base2A, 2, 1, 0, scrollValue_, 0x20000 );
		}
		
		int si = scrollValue_;

		// si is the page actually drawn. It is forced to 0 when there is no car or the car is not
		// in state 0, so the second page is never drawn for those cars.
		if ( car == null || car.state_ != 0 ) {
			si = 0;
		}

		baseY = base2A[ WNDRET_BOX_TOP ] + 10;

		if ( car != null  ) {

			int teamColor = -1;

			// The car id is compared with two saved slots, ints[31] and ints[33], and the matching
			// companion slot, ints[30] or ints[32], gives a character index. That index is dropped
			// back to -1 if the character's team_ is not 0.
			if ( car.id_ == apdat_.save_.ints[ 31 ] ) {
				teamColor = apdat_.save_.ints[ 30 ];
			} else if ( car.id_ == apdat_.save_.ints[ 33 ] ) {
				teamColor = apdat_.save_.ints[ 32 ];
			}

			if ( teamColor != -1 && apdat_.characters_[ teamColor ].team_ != 0 ) {
				teamColor = -1;
			}

			apdat_.DrawCar( g, baseX + 20, baseY + 32, car.GetData(), 3, car.color_, teamColor, loopCounter_ );
		}
		
		string[] statNames = { "速度", "加速", "ｶｰﾌﾞ" };
		
		int[] statKeys = { 0, 1, 2 };

		Font font2 = g.GetFont( null );
		int fsz2 = font2.GetSize();
		if ( En() ) {
			main.Lib.SetFontSize( g, font2, 11 );
		}
		// Three stat rows, 17px apart, each with a light guide line under its label.
		for ( int i = 0; i < statNames.Length; i++ ) {
			int py = baseY + i * 17 - 3;
			g.SetColor( Graphics.GetColorOfRGB( 200, 200, 200 ) );
			g.DrawLine( baseX + 58, py + 12, base2A[ WNDRET_BOX_RIGHT ] - 10, py + 12, 1f );
			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( statNames[ i ], baseX + 60, py );

			if ( car != null ) {
				int value = car.GetStatus( statKeys[ i ] );
				apdat_.DrawNumImage( g, 23, value, 147, py + 1 );

				int px = 152;

				apdat_.resCom_.DrawSeb( g, px, py + 1, AppData.RESCOM_SEB_CAR_GAUGE, 0 );

				// Maps the stat value onto the 0 to 1000 gauge in two parts: 0 to 400 fills 0 to
				// 700 and 400 to 900 fills 700 to 1000. For example 200 gives 350, 650 gives 850,
				// and 1000 gives 1060, which is clamped to 1000.
				int gauge = 0;
				if ( value < 400 ) {
					gauge = ( value * 700 ) / 400;
				} else {
					gauge = 700 + ( value - 400 ) * 300 / 500;
				}
				gauge = AppData.Clamp( gauge, 0, 1000 );

				apdat_.DrawSeb( g, px, py + 1, apdat_.resCom_.seb[ AppData.RESCOM_SEB_CAR_GAUGE ], apdat_.resCom_.img, 1, gauge, 1000 );
			}
		}
		
		main.Lib.SetFontSize( g, font2, fsz2 );

		baseY = baseY + 48;


		g.SetColor( Graphics.GetColorOfRGB( 153, 153, 153 ) );
		g.DrawLine( base2A[ WNDRET_BOX_LEFT ] + 2, baseY, base2A[ WNDRET_BOX_RIGHT ] - 3, baseY, 1.0f );
		g.DrawLine( baseX + 50, base2A[ WNDRET_BOX_TOP ] + 2, baseX + 50, baseY, 1.0f );

		baseY = baseY + 5;

		int shiftX = 5;

		if ( si == 0 ) {

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "耐久度", baseX, baseY );

			if ( car != null ) {

				apdat_.resCom_.DrawSeb( g, baseX + 40 + 5 + shiftX, baseY, AppData.RESCOM_SEB_DURABLE_GAUGE, 4 );
				// The durability gauge fill is durability_ × 1000 / GetStatus(3); for example 30
				// of 120 gives 250.
				apdat_.DrawSeb( g, baseX + 40 + 5 + shiftX, baseY, apdat_.resCom_.seb[ AppData.RESCOM_SEB_DURABLE_GAUGE ], apdat_.resCom_.img, 5, car.durability_ * 1000 / car.GetStatus( 3 ), 1000 );
				
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString( car.durability_ + " / " + car.GetStatus( 3 ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
			}

			baseY = baseY + 18;

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "パーツ", baseX, baseY );

			if ( car != null ) {

				int notPartsCount = 0;

				for ( int i = 0; i < car.parts_.Length; i++ ) {
					
					// Icons are spaced 18px apart and end at the same x whatever the slot count:
					// the last icon is always at 133 (with shiftX 5), so four slots sit at 79, 97,
					// 115 and 133.
					int px = 144 - ( car.parts_.Length - 1 ) * 18 - 16 + i * 18 + shiftX;

					int index = car.parts_[ i ][ 0 ];

					// A -1 index in parts_[i][0] is an empty slot; it is drawn with icon 18 and
					// counted in notPartsCount.
					if ( index == -1 ) {
						apdat_.resCom_.DrawSeb( g, px, baseY - 3, 8, 18 );
					} else {
						apdat_.resCom_.DrawSeb( g, px, baseY - 3, 8, apdat_.partsData_[ index ].GetTypeIcon() );
					}

					if ( index == -1 ) {
						notPartsCount++;
					}
				}
				
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
				g.DrawString2( LT( "", notPartsCount ), base2A[ WNDRET_BOX_RIGHT ] - 10, baseY, 4 );
			}

		} else {
			// select_ 1, 2 and 3 map to sell, analyze and paint; select_ 0 gives -1 and highlights
			// no command.
			int choice = select_ - 1;


			int labelX= baseX;
			// Commands are centred between x 160 and 10px inside the right edge.
			int commandX = 160 + ( base2A[ WNDRET_BOX_RIGHT ] - 10 - 160 ) / 2;

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "売却価格", labelX, baseY );

			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			g.DrawString( YEN( "万", car.GetSalePrice() ), 126, baseY, 2 );

			DrawCommand( g, "売却", commandX, baseY, 2, choice == 0, 5, choice == 0, AppData.GetTouchCommandDLGSelect( 1 ) );

			baseY = baseY + 18;

			Font font31 = g.GetFont( null );
			int fsz31 = font31.GetSize();
			if ( En() ) {
				main.Lib.SetFontSize( g, font31, 10 );
			}

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "分析価値", labelX, baseY + ( !En() ? 0 : 2 ) );

			int researchMax = car.GetData().GetAnalyzeResearchDataMax();
			int point = car.GetResearchFromAnalyze();

			// The analysis value bands are: 100% or more, at least 70, at least 40, at least 20,
			// and below 20. For example 45 points of 100 gives 45, which shows "それなり".
			int per = ( point * 100 ) / researchMax;

			string worth = string.Empty;

			if ( per >= 100 ) {
				worth = "非常に高い";
			} else if ( per >= 70 ) {
				worth = "高い";
			} else if ( per >= 40 ) {
				worth = "それなり";
			} else if ( per >= 20 ) {
				worth = "低い";
			} else {
				worth = "非常に低い";
			}

			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			g.DrawString( worth, 126, baseY + ( !En() ? 0 : 2 ), 2 );

			DrawCommand( g, "分解", commandX, baseY + ( !En() ? 0 : 2 ), 2, choice == 1, 5, choice == 1, AppData.GetTouchCommandDLGSelect( 2 ) );

			main.Lib.SetFontSize( g, font31, fsz31 );

			baseY = baseY + 18;

			// The paint row is shown only when BitUtil.Check passes for save_.ints[6] with 32.
			// Cars whose data fails Check(8) show "ｵﾘｼﾞﾅﾙ" and a greyed change command.
			if ( BitUtil.Check( apdat_.save_.ints[ 6 ], 32 ) ) {
				g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
				g.DrawString( "ペイント", baseX, baseY );

				if ( car.GetData().Check( 8 ) ) {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( AppData.TEAMCOLOR_NAME[ car.color_ ], 126, baseY, 2 );
					DrawCommand( g, "変更", commandX, baseY, 2, choice == 2, 5, choice == 2, AppData.GetTouchCommandDLGSelect( 3 ) );
				} else {
					g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
					g.DrawString( "ｵﾘｼﾞﾅﾙ", 126, baseY, 2 );
					g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 )
					);
					DrawCommand( g, "変更", commandX, baseY, 2, choice == 2, 5, choice == 2, Graphics.GetColorOfRGB( 128, 128, 128 ), AppData.GetTouchCommandDLGSelect( 3 ) );
				}
			}

		}

		baseY = base2A[ WNDRET_BOX_BOTTOM ] - 18;

		if ( type_ == TYPE_RACE_MACHINE ) {
			// The race entry is taken from save_.ints[25], and its circuit's road_ picks status 11
			// + road_.
			EntryData entry = apdat_.entryData_[ apdat_.save_.ints[ 25 ] ];
			CircuitData circuit = entry.GetCircuit();

			g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
			g.DrawString( "路面効果", 135, baseY, 4 );

			// The road effect is that status minus 100, shown as a signed percentage: 112 gives
			// "+12%", 100 gives "±0%", and 95 gives "-5%" (the minus comes from the number
			// itself).
			int roadEffect = car.GetStatus( 11 + circuit.road_ ) - 100;

			if ( roadEffect == 0 ) {
				g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			} else if ( roadEffect > 0 ) {
				g.SetColor( Graphics.GetColorOfRGB( 0, 0, 255 ) );
			} else {
				g.SetColor( Graphics.GetColorOfRGB( 255, 0, 0 ) );
			}

			g.DrawString( ( roadEffect != 0 ? ( roadEffect < 0 ? string.Empty : "+" ) : "±" ) + roadEffect + "%", 145, baseY );
		} else if ( type_ == TYPE_GARAGE && scrollValue_ == 0 && car != null ) {
			// On the garage's first page, statuses 11 to 13 are shown as rank sprites in three
			// equal columns.
			for ( int i = 0; i < 3; i++ ) {

				int[] ar = apdat_.GetEvenlyDivisionArea( base2A[ WNDRET_BOX_LEFT ] + 10, base2A[ WNDRET_BOX_RIGHT ] - 10, 10, i, 3 );

				int statKey = 11 + i;

				g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );

				Font font3 = g.GetFont( null );
				int fsz3 = font3.GetSize();
				int adjY = 0;
				int adjX = 0;
				// In English, road-type names use font size 10, drawn 2px lower, with the rank
				// sprite moved 6px right.
				if ( En() && PartsData.IsRoadType( CarData.STATUSNAME[ statKey ] ) ) {
					main.Lib.SetFontSize( g, font3, 10 );
					adjY = 2;
					adjX = 6;
				}

				g.DrawString( CarData.STATUSNAME[ statKey ], ar[ 0 ], baseY + adjY );

				main.Lib.SetFontSize( g, font3, fsz3 );

				int statValue = car.GetStatus( 11 + i );
				int rank = apdat_.GetCompatiRank( statValue );

				apdat_.resCom_.DrawSeb( g, ar[ 1 ] - 14 + adjX, baseY - 1, AppData.RESCOM_SEB_COMPATI, rank );
			}
		}

		baseY = base2A[ WNDRET_BOX_BOTTOM ] - 32;

		baseY = GetBoxFooterY( base2A[ WNDRET_BOX_BOTTOM ] );

		g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );

		// Garage footer on page 0: an empty slot offers new car development; state 1 or 2 shows
		// the progress of the car's group as mecTime_ over mecMaxTime_; any other state offers
		// parts installation. Page 1 shows a hint for the highlighted choice.
		if ( type_ == TYPE_GARAGE ) {

			if ( si == 0 ) {
				if ( car == null ) {
					DrawCommand( g, "新車を開発する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
				} else if ( ( car.state_ == 1 || car.state_ == 2 ) ) {
					int gid = apdat_.GetCarGroup( car );
					int percent = ( apdat_.groups_[ gid ].mecTime_ * 100 ) / apdat_.groups_[ gid ].mecMaxTime_;

					g.DrawString( LT( "",  percent ), 120, baseY, 2 );
				} else {
					DrawCommand( g, "パーツの組み込み", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
				}
			} else  {

				int choice = select_ - 1;

				g.SetColor( Graphics.GetColorOfRGB( 60, 100, 200 ) );
				
				if ( choice == 0 ) {
					g.DrawString( "売却してお金を手に入れます", 120, baseY, 2 );
				} else if ( choice == 1 ) {
					g.DrawString( "研究データを取り出します", 120, baseY, 2 );
				} else if ( choice == 2 ) {
					g.DrawString( "ボディの色を変更します", 120, baseY, 2 );
				}
			}

			if ( car != null ) {
				if ( car.state_ == 0 ) {
					if ( si == 0 ) {
						// For state 0 cars an arrow sprite moves by 1px every 5 ticks of
						// loopCounter_, using frame 1 on page 0 and frame 0 on page 1.
						apdat_.resCom_.DrawSeb( g, 116, base2A[ WNDRET_BOX_BOTTOM ] - 4 - ( ( loopCounter_ / 5 ) % 2 ), 7, 1 );
					} else {
						apdat_.resCom_.DrawSeb( g, 116, base2A[ WNDRET_BOX_BOTTOM ] - 5 + ( ( loopCounter_ / 5 ) % 2 ), 7, 0 );
					}
				}
			}
		} else if ( type_ == TYPE_RACE_MACHINE ) {
			// A car in state 1 gets a greyed command, but the command is still drawn with its
			// click touch.
			if ( car.state_ == 1 ) {
				g.SetColor( Graphics.GetColorOfRGB( 128, 128, 128 )
				);
			}

			DrawCommand( g, "設定する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		} else if ( type_ == TYPE_REPAIR_CAR ) {
			g.SetColor( Graphics.GetColorOfRGB( 30, 30, 30 ) );
			DrawCommand( g, "修理する", 120, baseY, 2, true, 10, true, AppData.GetTouchCommandClick() );
		}

	} else {
		// Every type not matched above is drawn by DrawStaffWindows.
		DrawStaffWindows(g);
}



        }
    }
}
