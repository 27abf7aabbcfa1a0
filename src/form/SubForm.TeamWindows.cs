/*
 * Draws one of several dialog windows, picked by type_: team info (22), the sponsor menu (26),
 * sponsor detail pages (27, 28, TYPE_SPONSOR_INTRODUCTION), the research list (29), training and
 * level-up (41, TYPE_LEVELUP), parts tuning (36) and car tuning (38). Each branch calls DrawWindow
 * first and places all text, sprites and touch regions relative to the int[] box it returns,
 * indexed by the WNDRET_* constants. The branches read shared dialog state set elsewhere: page_,
 * select_, scrollValue_, list1_, list2_, mode_, frame_ and value1_ to value3_, plus the game data
 * in apdat_. Besides drawing, some branches register touch regions and increment counters in
 * list2_. Any font size changed for English text is restored before the next block.
 */
using System;

namespace form
{
	using bririlin.unity.ui;
	using main;
	using surface;
	using java.lang;
	using java.util;
	using bririlin.unity.graph;
	using bririlin.unity.surface;
	using bririlin.unity.util;
	using graph;
	using data;
	using bririlin.unity.sound;

    public partial class SubForm : MyFormBase
    {
		/// <summary>
		/// Called with the Graphics to draw into; a type_ that matches no branch draws nothing. The
		/// x coordinate 120 is used in every branch as the centre for strings drawn with alignment
		/// 2, and alignment 4 is used for right-aligned values against box[WNDRET_BOX_RIGHT]-10.
		/// </summary>
		private void DrawTeamWindows(Graphics g)
		{
			if(type_==22)
			{
				// This window has two pages: page_ 0 shows the team summary, and any other page
				// shows the grid of acquired cars.
				int[] box=DrawWindow(g,218,186," ﾁｰﾑ情報",8,24,8,80,WNDFLAG_BOX,page_,2);
				// teamData_[0] supplies the name drawn here and the colour that every DrawHuman
				// and DrawCar call in this method passes through.
				TeamData team=apdat_.teamData_[0];
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				if(page_==0)
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(team.name_,120,tmpy1,2);
					tmpy1=box[WNDRET_BOX_TOP]+12;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("所属ｶﾃｺﾞﾘ",tmpx1,tmpy1);
					// save_.ints[37] picks the entry record; an entry whose state_ is 0 shows
					// dashes instead of its name.
					EntryData entry=apdat_.entryData_[apdat_.save_.ints[37]];
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					if(entry.state_==0)
					{
						g.DrawString("--------",box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
					}else
					{
						g.DrawString(entry.name_,box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
					}
					tmpy1+=30;
					//ﾄﾞﾗｲﾊﾞｰを表示
					int sx1=120-(list1_[1]-list1_[0])/2;
					for(int i=0;i<ary1_.Size();i++)
					{
						// Each ary1_ element is an int[] holding the character id followed by its
						// x and y offsets.
						int[] member=(int[])ary1_.ElementAt(i);
						int charaId=member[0];
						// Body image 12 is the default; characters for which Check(4) is true use
						// body image 3 instead.
						int bodySeb=12;
						if(apdat_.characters_[charaId].Check(4))
						{
							bodySeb=3;
						}
						apdat_.DrawHuman(g,sx1+member[1],tmpy1+30+member[2],bodySeb,0,charaId,0,-1,apdat_.teamData_[0].color_);
					}
					tmpy1+=37;
					// The current font size is saved here so the English-only shrink to size 10
					// can be undone once this block ends.
					Font font2=g.GetFont(null);
					int fontsize2=font2.GetSize();
					if(En())
					{
						Lib.SetFontSize(g,font2,10);
					}
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("総勢",tmpx1,tmpy1);
					int sumMember=0;
					int sumSalary=0;
					// Member count and mechanic cost are totalled across every group, giving one
					// team-wide figure for each.
					for(int i=0;i<apdat_.groups_.Length;i++)
					{
						sumMember+=apdat_.groups_[i].GetMemberNum();
						sumSalary+=apdat_.groups_[i].GetMechanicCost();
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LT("<0>",sumMember),120,tmpy1,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("月給",125,tmpy1);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(YEN("万",sumSalary),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
					tmpy1+=22;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("賞金",tmpx1,tmpy1);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(YEN("万",apdat_.save_.lngs[2]),120,tmpy1,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("成績",125,tmpy1);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					// LT fills <0>, <1> and so on from a single tab-separated argument string, so
					// the battle count and the win count are joined with "\t".
					g.DrawString(LT("<0>戦<1>勝",apdat_.save_.ints[51]+"\t"+
						apdat_.save_.ints[52]),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
					tmpy1+=16;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("車種",tmpx1,tmpy1);
					// sumMember is reused as a counter: first for cars whose state_ is 1, then for
					// parts whose state_ is 2.
					sumMember=0;
					for(int i=0;i<apdat_.carData_.Length;i++)
					{
						if(apdat_.carData_[i].state_==1)
						{
							sumMember++;
						}
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LT("<0>",sumMember),120,tmpy1,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("ﾊﾟｰﾂ",125,tmpy1);
					sumMember=0;
					for(int i=0;i<apdat_.partsData_.Length;i++)
					{
						if(apdat_.partsData_[i].state_==2)
						{
							sumMember++;
						}
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LT("<0>",sumMember),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
					Lib.SetFontSize(g,font2,fontsize2);
				}else
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString("手に入れた車種の一覧",120,tmpy1,2);
					tmpy1=box[WNDRET_BOX_TOP]+12;
					// Cars are laid out five per row with rows 40 pixels apart; index 7, for
					// example, falls in column 2 of row 1 at sy = tmpy1 + 70.
					for(int i=0;i<apdat_.carData_.Length;i++)
					{
						int[] area=apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT]+10,box[WNDRET_BOX_RIGHT]-10,0,i%5,5);
						int sy=tmpy1+30+(i/5)*40;
						// A car whose state_ is 0 is drawn with DrawHuman using id 1000+i instead
						// of the car sprite.
						if(apdat_.carData_[i].state_==0)
						{
							apdat_.DrawHuman(g,area[0]+(area[1]-area[0])/2,sy,2,4,
								1000+i,0,-1,apdat_.teamData_[0].color_);
						}else
						{
							apdat_.DrawCar(g,area[0]+(area[1]-area[0])/2,sy,apdat_.carData_[i],
								4,apdat_.teamData_[0].color_,-1,loopCounter_);
						}
					}
				}
			}else if(type_==26)
			{
				// In English the window is 16 pixels taller, and the title embeds the team name
				// through LT.
				int[] box=DrawWindow(g,202,150+(En()?16:0),LT("<0> ｽﾎﾟﾝｻｰ",apdat_.teamData_[0].name_),8,8,21,
					80,WNDFLAG_BOX);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				tmpy1=box[WNDRET_BOX_BOTTOM]-50;
				int dispy=0;
				// In English the room sprites and resident are raised 20 pixels to make room for
				// the taller layout.
				if(En())
				{
					dispy=-20;
				}
				apdat_.resRoom_.DrawSeb(g,120,tmpy1+dispy,8);
				apdat_.resRoom_.DrawSeb(g,70,tmpy1+dispy,7);
				apdat_.resRoom_.DrawSeb(g,90,tmpy1+dispy,7,1);
				apdat_.resRoom_.DrawSeb(g,150,tmpy1+dispy,7,2);
				apdat_.DrawResident(g,170,tmpy1+dispy);
				tmpy1=box[WNDRET_BOX_BOTTOM]-17-12-8;
				// Free slots are the slot total stored in save_.ints[34] minus the number of
				// sponsors currently held.
				int free=apdat_.save_.ints[34]-apdat_.sponsors_.Size();
				int sponsorNum=apdat_.sponsors_.Size();
				//ｽﾎﾟﾝｻｰ料を表示
				int sum=0;
				// sponsors_ holds JInteger ids that index sponsorData_, and the monthly total adds
				// GetBasePay of each.
				for(int i=0;i<apdat_.sponsors_.Size();i++)
				{
					int sid=((JInteger)apdat_.sponsors_.ElementAt(i)).IntValue();
					sum+=apdat_.sponsorData_[sid].GetBasePay();
				}
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString(LT("<0>",sponsorNum),tmpx1,tmpy1+(En()?0:-26));
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				// Both rows are drawn with DrawCommand so they act as the two menu choices:
				// select_ 0 is the fee total and select_ 1 is the free-slot count. Each has its
				// own touch margin set just before it.
				AppData.AddTouchCommandMargin(20,0,20,0);
				DrawCommand(g,YEN("万",sum),box[WNDRET_BOX_RIGHT]-10,tmpy1+(En()?0:-10),4,select_==0,select_==0,
					AppData.GetTouchCommandDLGSelect(0));
				tmpy1+=17;
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("残りｽﾎﾟﾝｻｰ枠",tmpx1,tmpy1+(En()?0:-14));
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				AppData.AddTouchCommandMargin(0,20,20,0);
				DrawCommand(g,LT("<0>",free),box[WNDRET_BOX_RIGHT]-10,tmpy1,4,select_==1,select_==1,
					AppData.GetTouchCommandDLGSelect(1));
				//新規があるかチェック
				bool newFlag=false;
				// The new badge is shown if any non-null, enabled sponsor with state_ 1 still has
				// new_ set; the loop does not break, but the result is the same.
				for(int i=0;i<apdat_.sponsorData_.Length;i++)
				{
					SponsorData sponsor=apdat_.sponsorData_[i];
					if(sponsor!=null&&sponsor.CheckEnable()&&sponsor.state_==1&&sponsor.new_)
					{
						newFlag=true;
					}
				}
				if(newFlag)
				{
					// In English the badge moves a further 52 pixels left to clear the longer
					// label.
					apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_RIGHT]-52-(En()?52:0),tmpy1+2,16);
				}
				tmpy1=GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				// The footer hint follows the selected row: row 0 describes viewing current
				// sponsors, any other row describes looking for new ones.
				if(select_==0)
				{
					g.DrawString("現在のｽﾎﾟﾝｻｰが見れます", 120,tmpy1,2);
				}else
				{
					g.DrawString("新しいｽﾎﾟﾝｻｰを探します",120,tmpy1,2);
				}
			}else if(type_==27 || type_==28|| type_==TYPE_SPONSOR_INTRODUCTION)
			{
				string title=string.Empty;
				if(type_==27)
				{
					title="ｽﾎﾟﾝｻｰ候補";
				}else if(type_==28)
				{
					title="現在のｽﾎﾟﾝｻｰ";
				}else
				{
					title="ｽﾎﾟﾝｻｰの紹介";
				}
				// Each page is one sponsor: list1_ holds sponsor ids, and its length is the page
				// count passed to DrawWindow.
				int[] box=DrawWindow(g,198,166,title,8,24,21,80,WNDFLAG_BOX,page_,list1_.Length);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				SponsorData sponsor=apdat_.sponsorData_[list1_[page_]];
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT]+4,tmpy1-2,8,sponsor.icon_);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				//通常フォント幅サイズを保持
				Font font2=g.GetFont(null);
				int fontsize2=font2.GetSize();
				bool changeFontSizeFlag=false;
				// Only for en-US, the two categories compared here are drawn at font size 10 and
				// one pixel lower; the match is made against the entries stored in
				// BUSINESS_CATEGORY.
				if(Language.GetLanguageCode()=="en-US")
				{
					if(SponsorData.BUSINESS_CATEGORY[sponsor.business_].Equals("ｶｰ用品"))
					{
						changeFontSizeFlag=true;
					}
					if(SponsorData.BUSINESS_CATEGORY[sponsor.business_].Equals("技術系"))
					{
						changeFontSizeFlag=true;
					}
					if(changeFontSizeFlag)
					{
						Lib.SetFontSize(g,font2,10);
					}
				}
				g.DrawString(SponsorData.BUSINESS_CATEGORY[sponsor.business_],box[WNDRET_BOX_LEFT]+30,tmpy1+(changeFontSizeFlag?1:0));
				Lib.SetFontSize(g,font2,fontsize2);
				int sx=0;
				// For Korean the sponsor name is shifted 10 pixels right.
				if(Language.GetLanguageCode()=="ko") sx=10;
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(sponsor.name_,150+sx,tmpy1,2);

				if(sponsor.new_)
				{
					apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT],box[WNDRET_BOX_TOP]-1,16);
				}
				// The explanation is wrapped to the box width minus 20 pixels, with 32 and 6
				// passed as further layout arguments.
				TextLayout.Draw(g,sponsor.explain_,box[WNDRET_BOX_LEFT]+10,
					box[WNDRET_BOX_TOP]+20,box[WNDRET_BOX_RIGHT]-box[WNDRET_BOX_LEFT]-20,
					32,Graphics.GetColorOfRGB(30,30,30),6);
				tmpy1=box[WNDRET_BOX_BOTTOM]-36;
				//---ステータス
				font2=g.GetFont(null);
				fontsize2=font2.GetSize();
				if(Language.GetLanguageCode()=="en-US")
				{
					Lib.SetFontSize(g,font2,10);
				}
				// Candidates (27) and introductions show the expected effect hope_; current
				// sponsors (28) show the achieved publicity attention_.
				if(type_==27 || type_==TYPE_SPONSOR_INTRODUCTION)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("期待効果",tmpx1,tmpy1);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(JString.ValueOf(sponsor.hope_),115,tmpy1,4);
				}else
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("宣伝効果",tmpx1,tmpy1);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(JString.ValueOf(sponsor.attention_),115,tmpy1,4);
				}
				Lib.SetFontSize(g,font2,fontsize2);
				// The gauge fill is attention_ per thousand of hope_; for example attention_ 30
				// and hope_ 60 give 500, a half bar. Type 27 forces attention to 0, so candidates
				// always show an empty bar.
				int attention=sponsor.attention_;
				//候補者一覧は 期待効果を表示
				if(type_==27)
				{
					attention=0;
				}
				apdat_.resCom_.DrawSeb(g,125,tmpy1+1,66,2);
				apdat_.DrawSeb(g,125,tmpy1+1,apdat_.resCom_.seb[66],apdat_.resCom_.img,3,
					attention*1000/sponsor.hope_,1000);
				int bonusFrame=0;
				// Frame 1 of sprite 39 marks a sponsor whose bonus has already been received;
				// otherwise frame 0 is drawn.
				if(sponsor.bonusGet_)
				{
					bonusFrame=1;
				}
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_RIGHT]-10-12-2,tmpy1-2,
					39,bonusFrame);
				//---ｽﾎﾟﾝｻｰ料
				tmpy1+=16;
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("ｽﾎﾟﾝｻｰ料",box[WNDRET_BOX_LEFT]+10,tmpy1);
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(YEN("万",sponsor.GetBasePay()),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
				tmpy1=GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				// Each page type has its own action label; candidates use dark text, while
				// introduction and cancel are drawn in red.
				if(type_==27)
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					DrawCommand(g,"契約を申請する",120,tmpy1,2,true,10,true,AppData.GetTouchCommandClick());
				}else if(type_==TYPE_SPONSOR_INTRODUCTION)
				{
					g.SetColor(Graphics.GetColorOfRGB(255,0,0));
					DrawCommand(g,"紹介してもらう",120,tmpy1,2,true,10,true,AppData.GetTouchCommandClick());
				}else
				{
					g.SetColor(Graphics.GetColorOfRGB(255,0,0));
					DrawCommand(g,"契約を解除する",120,tmpy1,2,true,10,true,AppData.GetTouchCommandClick());
				}
				// Each time this page is drawn while list2_ exists, the slot for the shown
				// sponsor's id is incremented, so the count grows once per frame drawn.
				if(list2_!=null)
				{
					list2_[sponsor.id_]++;
				}
			}else if(type_==29)
			{
				int[] box=DrawWindow(g,218,186,"新しい技術を研究出来ます",8,24,21,80,WNDFLAG_BOX);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				// The list shows four rows at a time; 0x00020000 is the same base that the row
				// touch ids below are built from.
				DrawScroll(g,box,list1_.Length,4,0,0x00020000);
				tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("ﾗﾝｸ",box[WNDRET_BOX_RIGHT]-58+(En()?-10:0),tmpy1,4);
				Font font2=g.GetFont(null);
				int fontsize2=font2.GetSize();
				if(En())
				{
					Lib.SetFontSize(g,font2,10);
				}
				g.DrawString("研究ﾃﾞｰﾀ",box[WNDRET_BOX_RIGHT]-5+(En()?10:0),tmpy1,4);
				Lib.SetFontSize(g,font2,fontsize2);
				tmpy1=box[WNDRET_BOX_TOP]+10;
				// Only rows scrollValue_ through scrollValue_+3 are drawn, and the loop stops
				// early at the end of list1_.
				for(int i=scrollValue_;i<scrollValue_+4;i++)
				{
					if(i>=list1_.Length) break;
					ItemData item=apdat_.itemData_[list1_[i]];
					if(select_==i)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRect(tmpx1+20-1,tmpy1-1,box[WNDRET_BOX_RIGHT]-10-(tmpx1+20)+1,14);
					}
					// The touch id ORs the row index i into 0x00020000, so each visible row
					// registers a distinct id; branches 41 and 38 use the same scheme.
					GameView.AddTouch(g,11,tmpx1+20-1,tmpy1-1,box[WNDRET_BOX_RIGHT]-10-(tmpx1+20)+1,14,0x00020000|i,
						TouchOption.Create(16));
					apdat_.resCom_.DrawSeb(g,tmpx1,tmpy1-2,8,item.GetIcon());
					int rank=item.GetRank();
					if(rank!=-1)
					{
						apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_RIGHT]-70+(En()?-10:0),tmpy1,34,rank);
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(item.name_,tmpx1+20,tmpy1);
					// Number image 44 is normal; image 63 is used when the item needs research
					// data and save_.ints[22] is below that requirement. Parts and car tuning
					// apply the same rule.
					int imgno=44;
					if(item.researchData_>0)
					{
						if(apdat_.save_.ints[22]<item.researchData_)
						{
							imgno=63;
						}
					}
					apdat_.DrawNumImage(g,imgno,item.researchData_,box[WNDRET_BOX_RIGHT]-10,tmpy1,0,4);
					if(item.new_)
					{
						apdat_.resCom_.DrawSeb(g,tmpx1-6,tmpy1-2,16);
						// Unlike the sponsor branch, list2_ is not checked for null here, so it
						// must exist whenever a new item is on screen.
						list2_[item.id_]++;
					}
					if(select_==i)
					{
						apdat_.resCom_.seb[1].Draw(g,tmpx1-10,tmpy1+6,apdat_.resCom_.img,-1);
					}
					tmpy1+=18;
				}
				tmpy1=box[WNDRET_BOX_BOTTOM]-32-6;
				g.SetColor(Graphics.GetColorOfRGB(153,153,153));
				g.DrawLine(box[WNDRET_BOX_LEFT]+2,tmpy1,box[WNDRET_BOX_RIGHT]-3,tmpy1,1);
				tmpy1+=5;
				ItemData select=null;
				// Details are shown only while select_ is inside list1_; otherwise select stays
				// null and the area below the divider stays empty.
				if(select_<list1_.Length)
				{
					select=apdat_.itemData_[list1_[select_]];
				}
				if(select!=null)
				{
					// When the first script entry has code 9, its second value is a partsData_
					// index and that part's performance is shown; any other item shows its plain
					// explanation.
					if(select.execsScript_.Length>0&&select.execsScript_[0][0]==9)
					{
						PartsData parts=apdat_.partsData_[select.execsScript_[0][1]];
						int[] diff=parts.GetPerformance(true);
						Vector list=new Vector();
						// The -1 placed first is a marker for the cell that shows the part type
						// name, so the list always holds at least one entry.
						list.AddElement(new JInteger(-1));
						//ﾊﾟｰﾂが性能補正があり実際に表示するﾊﾟﾗﾒｰﾀのみ表示できるように準備
						for(int i2=0;i2<diff.Length;i2++)
						{
							// Parameters with a zero difference, or whose PERPARAMS[i2][1] is 0,
							// are left out, so only nonzero shown values get a cell.
							if(diff[i2]==0||PartsData.PERPARAMS[i2][1]==0) continue;
							if(diff[i2]!=0)
							{
								list.AddElement(new JInteger(i2));
							}
						}
						// Cells per row: 1, 2 or 3 entries fit on one row; 4 entries form a 2 by 2
						// grid; 5 or more use 3 per row.
						int columns=0;
						if(list.Size()==1)
						{
							columns=1;
						}else if(list.Size()==2)
						{
							columns=2;
						}else if(list.Size()==3)
						{
							columns=3;
						}else if(list.Size()==4)
						{
							columns=2;
						}else
						{
							columns=3;
						}
						for(int i2=0;i2<list.Size();i2++)
						{
							int[] area=apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT]+10,box[WNDRET_BOX_RIGHT]-10,10,i2%columns,columns);
							int sno=((JInteger)list.ElementAt(i2)).IntValue();
							// Rows are 16 pixels apart; for example with 3 columns, entry 4 lands
							// in column 1 of row 1.
							int sy=tmpy1+(i2/columns)*16;
							if(sno==-1)
							{
								g.SetColor(Graphics.GetColorOfRGB(30,30,30));
								g.DrawString(parts.GetPartsType().name_,area[0]+(area[1]-area[0])/2,sy,2);
							}else
							{
								string name=PartsData.PERNAMES[sno];
								int value=diff[sno];
								fontsize2=font2.GetSize();
								bool changeFontSizeFlag=false;
								if(En() && PartsData.IsRoadType(name))
								{
									changeFontSizeFlag=true;
									Lib.SetFontSize(g,font2,10);
								}
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString(name,area[0],sy+(changeFontSizeFlag?1:0));
								//数値位置が変わる場合があるので、その対策
								int width=g.GetFont(null).StringWidth(name)+
									StringEx.Length(JString.ValueOf(value))*6;
								if(value>0)
								{
									width+=6;
								}
								if(width>area[1]-area[0])
								{
									area[1]=area[0]+width;
								}
								Lib.SetFontSize(g,font2,fontsize2);
								g.SetColor(Graphics.GetColorOfRGB(30,30,30));
								// Positive values stay dark and negative values are red; zero
								// cannot occur here because zero differences were filtered out.
								if(value!=0)
								{
									if(value>0)
									{
										g.SetColor(Graphics.GetColorOfRGB(30,30,30));
									}else
									{
										g.SetColor(Graphics.GetColorOfRGB(255,0,0));
									}
								}
								g.DrawString(JString.ValueOf(value),area[1],sy,4);
							}
						}
						// The part's explanation is drawn only when the list, marker included,
						// holds 3 entries or fewer, which keeps it to a single row with room
						// below.
						if(StringEx.Length(parts.explain_)>0&&list.Size()<=3)
						{
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString2(parts.explain_,120,tmpy1+16,2);
						}
					}else
					{
						TextLayout.Draw(g,select.explain_,box[WNDRET_BOX_LEFT]+5,tmpy1,
							box[WNDRET_BOX_RIGHT]-5-(box[WNDRET_BOX_LEFT]+5),32,
							Graphics.GetColorOfRGB(30,30,30),4);
					}
				}
				tmpy1=GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("タッチで研究を開始します",120,tmpy1,2);
			}else if(type_==41||type_==TYPE_LEVELUP)
			{
				// chara_ is the default subject; training (41) uses the driver of group value1_
				// instead. Trainings are paged five at a time, so select_ 7 puts the title on page
				// 2 of pagesNum_.
				Character chara=chara_;
				string title="レベルアップ";
				int flags=WNDFLAG_BOX;
				int disp=0;
				if(type_==41)
				{
					chara=apdat_.characters_[apdat_.groups_[value1_].driver_];
					title=LT("訓練 <0>/<1>",(select_/5+1)+"\t"+pagesNum_);
					disp=16;
					// Page arrows appear only when there is more than one page and no training is
					// running (mode_ 0).
					if(pagesNum_>1&&mode_==0)
					{
						flags|=WNDFLAG_LEFT_ARW|WNDFLAG_RIGHT_ARW;
					}
				}
				// disp adds 16 pixels of height in training so the five-row list fits.
				int[] box=DrawWindow(g,218,142+disp,title,8,8,21+disp,80,flags);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				//身の演出
				tmpy1=box[WNDRET_BOX_TOP]+10;
				int x2=box[WNDRET_BOX_LEFT]+10+24;
				bool effectFlag=false;
				// Training animation 4 during a run (mode_ 1 or 2) draws the team car instead of
				// the character.
				if(mode_!=0&&type_==41&&apdat_.trainingData_[list1_[select_]].animation_==4)
				{
					effectFlag=true;
				}
				int img=1;
				//人物を表示
				int frame=apdat_.GetBodyFrame(img,loopCounter_);
				// Mode 1 plays the training animation. Animation 0 maps to image 17, 1 to 18, 2 to
				// 20 and 3 to 19; level-up has no data, so it takes animation 0.
				if(mode_==1)
				{
					TrainingData data=null;
					if(type_==41)
					{
						data=apdat_.trainingData_[list1_[select_]];
					}
					int ani=0;
					if(data!=null)
					{
						ani=data.animation_;
					}
					if(ani==0)
					{
						img=17;
					}else if(ani==1)
					{
						img=18;
					}else if(ani==2)
					{
						img=20;
					}else if(ani==3)
					{
						img=19;
					}
					int speed=AppData.BODY_PARAMS[img][1];
					int max=apdat_.resBody_.seb[img].GetMaxFrame();
					// The frame advances every speed ticks and wraps at max. stop is the last
					// whole number of cycles within 40 ticks, or within 50 when one cycle is
					// longer than 40. For example speed 4 and max 3 give a 12-tick cycle and stop
					// 36, after which frame stays 0; a cycle longer than 50 gives stop 0.
					frame=(1+frame_/speed)%max;
					int stop=max*speed;
					if(stop>40)
					{
						stop=50/stop*stop;
					}else
					{
						stop=40/stop*stop;
					}
					if(stop<=frame_)
					{
						frame=0;
					}
					// Image 18 switches back to the idle image 1 three ticks after stop.
					if(img==18)
					{
						if(stop+3<=frame_)
						{
							img=1;
							frame=0;
						}
					}
				}
				// Mode 2 holds the final pose, with the same mapping except that animation 1
				// returns to image 1.
				if(mode_==2)
				{
					TrainingData data=null;
					if(type_==41)
					{
						data=apdat_.trainingData_[list1_[select_]];
					}
					int ani=0;
					if(data!=null)
					{
						ani=data.animation_;
					}
					if(ani==0)
					{
						img=17;
					}else if(ani==1)
					{
						img=1;
					}else if(ani==2)
					{
						img=20;
					}else if(ani==3)
					{
						img=19;
					}
					frame=0;
					// A big bonus or a level-up uses image 3, alternating between two frames.
					if(trainingBigBonus_||type_==TYPE_LEVELUP)
					{
						img=3;
						frame=(1+apdat_.GetBodyFrame(img,frame_-4))%2;
					}
					if(data!=null)
					{
						// This condition (value2_ at or below 0, a non-negative cost and no
						// research data) is the same one that shows the failure label below; it
						// selects the two-frame image 4.
						if(value2_<=0&&data.cost_>=0&&data.researchData_<=0)
						{
							img=4;
							frame=(0+apdat_.GetBodyFrame(img,frame_-4))%2;
						}
					}
				}
				int x1=x2;
				int y1=tmpy1+64+5;
				apdat_.resRoom_.DrawSeb(g,box[WNDRET_BOX_LEFT]+10,tmpy1,11,0);
				// The car is drawn for effect trainings unless the failure pose was chosen. Its
				// state is 1 until frame_ 31, 2 from 31, 3 from 36, and always 3 in mode 2.
				if(effectFlag&&img!=4)
				{
					int state=1;
					if(frame_>=36)
					{
						state=3;
					}else if(frame_>=31)
					{
						state=2;
					}
					if(mode_==2)
					{
						state=3;
					}
					int useAuraType=0;
					if(chara.useAuraType_!=0)
					{
						useAuraType=8;
					}
					//安定翼車の場合は画像を差し替える
					if(img==3&&frame==1)
					{
						img=5;
					}else
					{
						img=2;
					}
					apdat_.DrawCar(g,x1,y1,apdat_.carData_[0],state,
						apdat_.teamData_[0].color_,chara.id_,loopCounter_,apdat_.carData_[0].tireResource_,
						img,useAuraType);
				}else
				{
					TrainingData data=null;
					if(type_==41&&mode_!=0)
					{
						data=apdat_.trainingData_[list1_[select_]];
					}
					int useAuraType=0;
					if(chara.useAuraType_!=0)
					{
						useAuraType=8;
					}
					//反省する時は、座る表現をさせる
					if(data!=null&&data.animation_==1&&img!=18)
					{
						apdat_.DrawHuman(g,x1+6,y1-3,img,frame,chara.id_,useAuraType,-1,apdat_.teamData_[0].color_);
						apdat_.DrawHuman(g,x1,y1,27,0,chara.id_,0,-1,apdat_.teamData_[0].color_);
						x1+=6;
						y1-=3;
					}else
					{
						apdat_.DrawHuman(g,x1,y1,img,frame,chara.id_,useAuraType,-1,apdat_.teamData_[0].color_);
					}
				}
				if(type_==41)
				{
					// The stamina bar shows while choosing, and during mode 1 until frame_ 40.
					if(mode_==0||(mode_==1&&frame_<40))
					{
						//人物画像の下部分(数値表示)
						int y2=tmpy1+64+5-50;
						//ﾚﾍﾞﾙｱｯﾌﾟ以外はｽﾃﾐﾅを表示
						int stamina=chara.stamina_;
						if(mode_==1)
						{
							TrainingData data=
								apdat_.trainingData_[list1_[select_]];
							// During a run, stamina eases over 30 frames from the current value
							// down to current minus the training's cost. The bar fill is that
							// value per thousand of status_[12].
							stamina=Graph.Easing(chara.stamina_,
								chara.stamina_-data.stamina_,30,frame_,0);
						}
						apdat_.resRoom_.DrawSeb(g,x2-12,y2,6,2);
						apdat_.DrawSeb(g,x2-12,y2,apdat_.resRoom_.seb[6],apdat_.resRoom_.img,3,
							stamina*1000/chara.status_[12],1000);
					}
				}
				// Bubble 22 is shown for the first 30 frames of a run, only for characters whose
				// useAuraType_ is 0; bubble 0 is shown in mode 2 after a big bonus.
				if(mode_==1&&chara.useAuraType_==0)
				{
					if(frame_<30)
					{
						apdat_.DrawFukidashi(g,x1,y1-35,22,frame_);
					}
				}
				if(mode_==2&&trainingBigBonus_)
				{
					apdat_.DrawFukidashi(g,x1,y1-35,0,frame_);
				}
				tmpx1=box[WNDRET_BOX_LEFT]+65;
				if(mode_==0&&type_==41)
				{
					tmpy1++;
					// The list shows the five rows of the current page, starting at select_/5*5;
					// for example select_ 7 shows rows 5 to 9. A list1_ entry of -1 is an empty
					// row that still gets a touch region, but with a null option.
					int line=select_/5*5;
					for(int i=line;i<line+5;i++)
					{
						if(i>=list1_.Length)
						{
							break;
						}
						TrainingData data=null;
						if(list1_[i]!=-1)
						{
							data=apdat_.trainingData_[list1_[i]];
						}
						if(select_==i)
						{
							g.SetColor(Graphics.GetColorOfRGB(255,153,0));
							g.FillRect(tmpx1-1,tmpy1-2,box[WNDRET_BOX_RIGHT]-10-(tmpx1)+1,16);
						}
						GameView.AddTouch(g,11,tmpx1-1,tmpy1-2,box[WNDRET_BOX_RIGHT]-10-(tmpx1)+1,16,0x00020000|i,
							data==null?null:TouchOption.Create(16));
						if(data!=null)
						{
							// By operator precedence this reads as (positive cost above the money
							// in save_.lngs[0]) or (stamina below the training's need); disabled
							// rows are drawn grey.
							bool disabled=0<data.cost_ && apdat_.save_.lngs[0]<data.cost_|| chara.stamina_<data.stamina_;
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							if(disabled)
							{
								g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							}
							g.DrawString(data.name_,tmpx1,tmpy1);
							// A negative cost is income, so it is shown as a "+" amount, in blue
							// unless the row is disabled.
							if(data.cost_<0)
							{
								if(!disabled)
								{
									g.SetColor(Graphics.GetColorOfRGB(0,0,255));
								}
								g.DrawString("+"+YEN("万",-data.cost_),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
							}else
							{
								g.DrawString(YEN("万",data.cost_),box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
							}
						}
						if(select_==i)
						{
							apdat_.resCom_.seb[0].Draw(g,box[WNDRET_BOX_RIGHT]-5,tmpy1+6,apdat_.resCom_.img,-1);
						}
						tmpy1+=16;
					}
				}else if(mode_==1)
				{
					int x=tmpx1+(box[WNDRET_BOX_RIGHT]-10-tmpx1)/2;
					string title2=string.Empty;
					if(type_==41)
					{
						title2=LT("<0>中",apdat_.trainingData_[list1_[select_]].name_);
					}else
					{
						title2="レベルアップ中";
					}
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(title2,x,tmpy1+20,2);
					// The progress bar fills as frame_*1000/30, reaching 1000 at frame 30; it is
					// drawn only before frame 40.
					if(frame_<40)
					{
						apdat_.resRoom_.DrawSeb(g,x-40,tmpy1+50,6,0);
						apdat_.DrawSeb(g,x-40,tmpy1+50,apdat_.resRoom_.seb[6],apdat_.resRoom_.img,
							1,frame_*1000/30,1000);
					}
				}else if(mode_==2)
				{
					int x=tmpx1+(box[WNDRET_BOX_RIGHT]-10-tmpx1)/2;
					if(type_==41)
					{
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LT("<0>中",apdat_.trainingData_[list1_[select_]].name_),x,tmpy1+20,2);
					}else if(type_==TYPE_LEVELUP)
					{
						if(frame_<40)
						{
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("レベルアップ中",x,tmpy1+20,2);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("完了",x,tmpy1+50,2);
						}else if(frame_>=52)
						{
							int tmpy2=tmpy1+20+6;
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString2(LT("ﾚﾍﾞﾙが Lv.<0>にｱｯﾌﾟ!!",chara.level_+1),
								x,tmpy2,2);
							g.DrawString2(LT("月給 <0> → <1>",
								YEN("万",chara.cost_)+"\t"+YEN("万",value3_)),
								x,tmpy2+18+(En()?5:0),2);
						}
						apdat_.resCom_.DrawSeb(g,x1,y1-30-Graph.Easing(0,20,10,frame_,50),AppData.RESCOM_SEB_LEVELUP);
					}
					GameView.AddTouch(4);
				}
				if(type_==41)
				{
					// The result label appears in mode 2, and in mode 1 from frame 43 onward. It
					// slides in inside a 12-pixel clip at tmpy1+50, so any part of the text
					// outside that strip is hidden until it reaches place.
					if(mode_==2||(mode_==1&&(frame_>=43)))
					{
						TrainingData data=apdat_.trainingData_[list1_[select_]];
						int tmpy2=tmpy1+50;
						if(mode_==1)
						{
							int c=frame_-46;
							tmpy2=tmpy2+12-AppData.ClampMax(c,12);
						}
						g.SetClip(0,tmpy1+50,240,12);
						int x=tmpx1+(box[WNDRET_BOX_RIGHT]-10-tmpx1)/2;
						// Label order: a reward amount for paid jobs (negative cost), then big
						// success, then the failure condition used for the pose, else done.
						if(data.cost_<0)
						{
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("報酬 <0>",YEN("万円",value3_)),x,tmpy2,2);
						}else if(trainingBigBonus_)
						{
							g.SetColor(Graphics.GetColorOfRGB(0,0,255));
							g.DrawString("大成功!!",x,tmpy2,2);
						}else if(value2_<=0&&data.cost_>=0&&data.researchData_<=0)
						{
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString("失敗…",x,tmpy2,2);
						}else
						{
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString("完了",x,tmpy2,2);
						}
						g.ClearClip();
					}
				}
				//ｽﾃｰﾀｽ
				tmpy1=box[WNDRET_BOTTOM]-32-1;
				int sx=0;
				if(type_==TYPE_LEVELUP)
				{
					sx=3;
				}
				// Six stats are drawn in 3 columns by 2 rows, mapped through TRAINING_TO_STATUS.
				// Level-up starts at index 3, so it shows only the second row.
				for(int i=sx;i<6;i++)
				{
					int status=TrainingData.TRAINING_TO_STATUS[i];
					int[] area=apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT]+2,box[WNDRET_BOX_RIGHT],5,i%3,3);
					int sy=tmpy1+(i/3)*16;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					Font font2=g.GetFont(null);
					int fontsize2=font2.GetSize();
					// sx and img are reused inside the loop as the English y and x nudges; this
					// does not change the loop's start, which was already set.
					sx=0;
					img=0;
					if(En())
					{
						img=4;
						sx=2;
						Lib.SetFontSize(g,font2,10);
					}
					g.DrawString(Character.STATUSNAME[status],area[0],sy+sx);
					Lib.SetFontSize(g,font2,fontsize2);
					if(mode_==0&&type_==41)
					{
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						apdat_.DrawNumImage(g,AppData.RESCOM_SEB_NUM17,chara.status_[status],area[1]-10+img,sy+2,0,4);
						if(list1_[select_]!=-1)
						{
							TrainingData data=apdat_.trainingData_[list1_[select_]];
							// The arrow shows the sign of the training's first effect value for
							// this stat: sprite 24 for positive, 25 for negative.
							int effect=data.effect_[i][0];
							if(effect>0)
							{
								apdat_.resCom_.DrawSeb(g,area[1]-8+img,sy+1,24,11);
							}else if(effect<0)
							{
								apdat_.resCom_.DrawSeb(g,area[1]-8+img,sy+1,25,11);
							}
						}
					}else if(mode_==2)
					{
						// In mode 2, list2_ holds the gain for each status. t counts from frame_
						// 13, and the gain text blinks: it is visible for t 0 to 9 and for t 21 to
						// 39.
						int gain=list2_[status];
						int t=frame_-13;
						if(t>=0)
						{
							if(t<10||(20<t&&t<40))
							{
								if(gain<0)
								{
									g.SetColor(Graphics.GetColorOfRGB(255,0,0));
									g.DrawString(JString.ValueOf(gain),area[1]-10,sy,4);
								}else if(gain>0)
								{
									g.SetColor(Graphics.GetColorOfRGB(0,0,255));
									g.DrawString("+"+gain,area[1]-10,sy,4);
								}
							}
							// A zero gain shows the plain value once t passes 39. A nonzero gain,
							// once t passes 44, rolls the new value up from 12 pixels below inside
							// a clip, using number image 59 for gains and 25 for losses.
							if(gain==0)
							{
								//何もなしの場合は実際の数字を表示
								if(39<t)
								{
									apdat_.DrawNumImage(g,AppData.RESCOM_SEB_NUM17,chara.status_[status]+gain,
										area[1]-10+img,sy+2,0,4);
								}
							}else if(44<t)
							{
								g.ClipRect(0,sy,240,12,true);
								g.SetColor(Graphics.GetColorOfRGB(30,30,30));
								int imgno=60;
								if(list2_[status]>0)
								{
									imgno=59;
								}else if(list2_[status]<0)
								{
									imgno=25;
								}
								apdat_.DrawNumImage(g,imgno,chara.status_[status]+gain,
									area[1]-10+img,sy+2+Graph.Easing(12,0,12,t-44,0),0,4);
								g.PopClip();
							}
						}
					}
				}
				tmpy1+=16;
				// After frame_ 69 the corner sprite blinks on a 12-tick rhythm; for example frame_
				// 70 gives (14/12)%2 = 1, so it is hidden, and frame_ 80 gives 2, so it is shown.
				if(mode_==2&&69<frame_)
				{
					int elapsed=frame_-56;
					if((elapsed/12)%2==0)
					{
						apdat_.resCom_.DrawSeb(g,box[WNDRET_RIGHT]-12,box[WNDRET_BOTTOM]-8,5,2);
					}
				}
			}else if(type_==36)
			{
				int[] box=DrawWindow(g,218,134,"パーツの改良",8,24,21,80,WNDFLAG_BOX,page_,list1_.Length);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				// Each page is one part: list1_ holds partsData_ indices, and the page count is
				// list1_.Length.
				PartsData data=apdat_.partsData_[list1_[page_]];
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT],tmpy1-2,8,data.GetTypeIcon());
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT]+20,tmpy1,34,data.rank_);
				g.DrawString(data.GetName(),box[WNDRET_BOX_LEFT]+38,tmpy1);
				g.DrawString("研究ﾃﾞｰﾀ",box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
				tmpy1=box[WNDRET_BOX_TOP]+13;
				int barLeft=box[WNDRET_BOX_LEFT]+10;
				int barLeft2=box[WNDRET_BOX_LEFT]+60;
				int barRight=box[WNDRET_BOX_RIGHT]-40;
				int barRight2=box[WNDRET_BOX_RIGHT]-10;
				int tmpy2=tmpy1;

				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("性能",barLeft+(barLeft2-barLeft)/2+1,tmpy2,2);
				if(data!=null)
				{
					DrawTuneGauge(g,barLeft2+4,barRight-2,tmpy2,data.tuneCount_,data.tuneMax_,false);
				}
				int research=data.GetTuneResearch();
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				// GetTuneResearch returning -1 shows the MAX sprite; otherwise the research
				// requirement uses the 44/63 number image rule.
				if(research==-1)
				{
					apdat_.resCom_.DrawSeb(g,barRight2-5-23,tmpy2+2,AppData.RESCOM_SEB_MAX);
				}else
				{
					int numSeb=44;
					if(research>0)
					{
						if(apdat_.save_.ints[22]<research)
						{
							numSeb=63;
						}
					}
					apdat_.DrawNumImage(g,numSeb,research,barRight2-5,tmpy2,0,4);
				}
				g.SetColor(Graphics.GetColorOfRGB(200,200,200));
				// Two horizontal and four vertical grey lines frame the single tuning row into
				// name, gauge and research cells.
				for(int i=0;i<2;i++)
				{
					tmpy2=tmpy1+16*i-3;
					g.DrawLine(
						box[WNDRET_BOX_LEFT]+10,tmpy2,
						box[WNDRET_BOX_RIGHT]-10,tmpy2,1);
				}
				g.DrawLine(barLeft,tmpy1-3,barLeft,tmpy1+16-3,1);
				g.DrawLine(barLeft2,tmpy1-3,barLeft2,tmpy1+16-3,1);
				g.DrawLine(barRight,tmpy1-3,barRight,tmpy1+16-3,1);
				g.DrawLine(barRight2,tmpy1-3,barRight2,tmpy1+16-3,1);
				tmpy1=box[WNDRET_BOX_BOTTOM]-20-17;
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				//性能の表示
				if(data!=null)
				{
					// This uses the same filter and column rules as the research list, but without
					// the type-name marker, and with rows 17 pixels apart.
					int[] diff=data.GetPerformance(true);
					Vector list=new Vector();
					for(int i2=0;i2<diff.Length;i2++)
					{
						if(diff[i2]==0||PartsData.PERPARAMS[i2][1]==0) continue;
						if(diff[i2]!=0)
						{
							list.AddElement(new JInteger(i2));
						}
					}
					int columns=0;
					if(list.Size()==1)
					{
						columns=1;
					}else if(list.Size()==2)
					{
						columns=2;
					}else if(list.Size()==3)
					{
						columns=3;
					}else if(list.Size()==4)
					{
						columns=2;
					}else
					{
						columns=3;
					}
					for(int i2=0;i2<list.Size();i2++)
					{
						int[] area=apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT]+10,
							box[WNDRET_BOX_RIGHT]-10,10,i2%columns,columns);
						int sno=((JInteger)list.ElementAt(i2)).IntValue();
						tmpy2=tmpy1+(i2/columns)*17;
						// With 5 or more entries, the entry at index columns-1 moves down one row;
						// for 5 entries, row 0 holds entries 0 and 1, and row 1 holds 3, 4 and 2.
						if(i2==columns-1 && list.Size()>=5)
						{
							tmpy2+=17;
						}
						string name=PartsData.PERNAMES[sno];
						int value=diff[sno];
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						Font font2=g.GetFont(null);
						int fontsize2=font2.GetSize();
						int dy=0;
						if(En() && PartsData.IsRoadType(name))
						{
							Lib.SetFontSize(g,font2,10);
							dy=2;
						}
						g.DrawString(name,area[0],tmpy2+dy);
						//数値位置が変わる場合があるので、その対策
						int width=g.GetFont(null).StringWidth(name)+
							StringEx.Length(JString.ValueOf(value))*6;
						if(value>0)
						{
							width+=6;
						}
						if(width>area[1]-area[0])
						{
							area[1]=area[0]+width;
						}
						Lib.SetFontSize(g,font2,fontsize2);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						if(value!=0)
						{
							if(value>0)
							{
								g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							}else
							{
								g.SetColor(Graphics.GetColorOfRGB(255,0,0));
							}
						}
						g.DrawString(JString.ValueOf(value),area[1],tmpy2,4);
					}
					// The explanation appears only for 3 or fewer entries, which all fit on the
					// first row.
					if(StringEx.Length(data.explain_)>0&&list.Size()<=3)
					{
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString2(data.explain_,120,tmpy1+17,2);
					}
				}
				tmpy1=GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				// Footer priority: first, another group already tuning this part
				// (GetTunePartsGroup not -1); then the start command if tuneCount_ is below
				// tuneMax_; then a tuneMax_ of zero or less, meaning it cannot be tuned; else
				// fully tuned.
				if(apdat_.GetTunePartsGroup(data.id_)!=-1)
				{
					g.SetColor(Graphics.GetColorOfRGB(200,0,0));
					g.DrawString("他のｸﾞﾙｰﾌﾟが改良を実行中です",120,tmpy1,2);
				}else if(data.tuneCount_<data.tuneMax_)
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					DrawCommand(g,"改良スタート",120, tmpy1,2,true,10,true,AppData.GetTouchCommandClick());
				}else if(data.tuneMax_ <= 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("このパーツは改良出来ません",120,tmpy1,2);
				}else
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("このパーツは最大まで改良済み",120,tmpy1,2);
				}
			}else if(type_==38)
			{
				int[] box=DrawWindow(g,218,186,"車種の改良",8,24,21,80,WNDFLAG_BOX,page_,list1_.Length);
				int tmpx1=box[WNDRET_BOX_LEFT]+10;
				int tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				tmpy1=GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				// Each page is one car; select_ picks one of the four tunable stats in
				// CarData.TUNESTATUS, and each row's touch id carries its index 0 to 3.
				CarData data=apdat_.carData_[list1_[page_]];
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT],tmpy1-2,8,31);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				apdat_.resCom_.DrawSeb(g,box[WNDRET_BOX_LEFT]+20,tmpy1,34,data.rank_);
				g.DrawString(data.GetName(),box[WNDRET_BOX_LEFT]+38,tmpy1);
				g.DrawString("研究ﾃﾞｰﾀ",box[WNDRET_BOX_RIGHT]-10,tmpy1,4);
				tmpy1=box[WNDRET_BOX_TOP]+13;
				int barLeft=box[WNDRET_BOX_LEFT]+10;
				int barLeft2=box[WNDRET_BOX_LEFT]+60;
				int barRight=box[WNDRET_BOX_RIGHT]-40;
				int barRight2=box[WNDRET_BOX_RIGHT]-10;
				for(int i=0;i<4;i++)
				{
					int tmpy2=tmpy1+16*i;
					int status=CarData.TUNESTATUS[i];
					if(select_==i)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRect(box[WNDRET_BOX_LEFT]+10,tmpy2-3,51,16);
					}
					GameView.AddTouch(g,3,box[WNDRET_BOX_LEFT]+10,tmpy2-3,box[WNDRET_BOX_RIGHT]-20,16,0x00020000|i);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(CarData.STATUSNAME2[status],barLeft+(barLeft2-barLeft)/2+1,tmpy2,2);
					DrawTuneGauge(g,barLeft2+4,barRight-2,tmpy2,
						data.tuneCount_[i],data.tuneMax_,i==select_);
					int research=data.GetTuneResearch(i);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					if(research==-1)
					{
						apdat_.resCom_.DrawSeb(g,barRight2-5-23,tmpy2+2,AppData.RESCOM_SEB_MAX);
					}else
					{
						int numSeb=44;
						if(research>0)
						{
							if(apdat_.save_.ints[22]<research)
							{
								numSeb=63;
							}
						}
						apdat_.DrawNumImage(g,numSeb,research,barRight2-5,tmpy2,0,4);
					}
				}
				g.SetColor(Graphics.GetColorOfRGB(200,200,200));
				// Five horizontal lines bound the four stat rows, and the four verticals span the
				// 64 pixels of those rows.
				for(int i=0;i<5;i++)
				{
					int tmpy2=tmpy1+16*i-3;
					g.DrawLine(
						box[WNDRET_BOX_LEFT]+10,tmpy2,
						box[WNDRET_BOX_RIGHT]-10,tmpy2,1);
				}
				g.DrawLine(barLeft,tmpy1-3,barLeft,tmpy1+64-3,1);
				g.DrawLine(barLeft2,tmpy1-3,barLeft2,tmpy1+64-3,1);
				g.DrawLine(barRight,tmpy1-3,barRight,tmpy1+64-3,1);
				g.DrawLine(barRight2,tmpy1-3,barRight2,tmpy1+64-3,1);
				apdat_.resCom_.seb[1].Draw(g,barLeft-6,tmpy1+16*select_+6,apdat_.resCom_.img,-1);
				tmpy1=box[WNDRET_BOX_BOTTOM]-22-17;
				// The bottom area lists the car's current values for the four tunable stats, 2 per
				// row, with an up arrow beside the selected stat; in English the values move 8
				// pixels right.
				for(int i=0;i<4;i++)
				{
					int[] area=apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT]+60,box[WNDRET_BOX_RIGHT]-10,10,
						i%2,2);
					int tmpy2=tmpy1+(i/2)*17;
					int status=CarData.TUNESTATUS[i];
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(CarData.STATUSNAME2[status],area[0],tmpy2);
					int dx=0;
					if(En())
					{
						dx=8;
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(JString.ValueOf(data.status_[status]),area[1]-12+dx,tmpy2,4);
					if(i==select_)
					{
						apdat_.resCom_.DrawSeb(g,area[1]-12+2+dx,tmpy2+1,24,11);
					}
				}
				apdat_.DrawCar(g,box[WNDRET_BOX_LEFT]+28,box[WNDRET_BOX_BOTTOM]-18,data,4,apdat_.teamData_[0].color_,-1,0);
				tmpy1=GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				// The same footer priority as for parts, except that the count checked is the one
				// for the selected stat, and untunable means tuneMax_ exactly 0; a maxed stat
				// names itself in the message.
				if(apdat_.GetTuneCarGroup(data.id_)!=-1)
				{
					g.SetColor(Graphics.GetColorOfRGB(200,0,0));
					g.DrawString("他のｸﾞﾙｰﾌﾟが改良を実行中です",120,tmpy1,2);
				}else if(data.tuneCount_[select_]<data.tuneMax_)
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString("タッチで改良を始めます",120,tmpy1,2);
				}else if(data.tuneMax_==0)
				{
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString("この車種は改良出来ません",120,tmpy1,2);
				}else
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LT("<0>は最大まで改良済み",
						LT(CarData.STATUSNAME2[CarData.TUNESTATUS[select_]])),120,tmpy1,2);
				}
			}
		}
    }
}
