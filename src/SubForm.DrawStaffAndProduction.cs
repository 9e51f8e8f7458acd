
/*
 * Draws one of several SubForm windows, chosen by type_, and registers the touch areas for its
 * buttons. One group of types shares a character card with two pages. The first page shows job,
 * level, energy and main statuses, plus a hire, dismiss, cover, write, train, level-up or use-item
 * button. The second page is a job-history grid. Type 23 draws a character list, 29 a meeting
 * scene fed by meetingMan_, 32 and 33 a covering or writing animation driven by list2_, ary1_,
 * ary2_ and qlist1_, and 35 a subscribers window; every other type is passed to _draw2. Drawing
 * also changes state: list2_ counters, jobNewErase_ flags, meetingMan_ scroll values, comment
 * frame counters and ball states are all updated here.
 */
namespace form{
	public partial class SubForm : MyFormBase{
		void _draw1(bririlin.unity.ui.Graphics g){
			bririlin.unity.ui.Font font = g.GetFont();

			// Every type in this group uses the same card layout; the branches below only change
			// the title and shrink the 218x186 window.
			if(type_==20 || type_==21 ||type_==22 ||type_==30 ||type_==31 ||type_==24 ||type_==27 ||type_==TYPE_ITEM_CHARA_SELECT){
				int width  = 218;
				int height = 186;

				string titleStr = LT("記者の情報");
				if( type_==21 ){
					width  = 218;
					height = 186;
					titleStr = LT("記者を雇う");
				}
				else if( type_==22 ){
					width  = 218;
					height = 186;
					titleStr = LT("記者の解雇");
				}
				else if( type_==30){
					width  = 218;
					height = 186;
					titleStr = LT("取材を頼む人");
					// Covering and writing windows lose 20 px of width and 18 of height; with the
					// common 21 taken off below, type 30 ends at 198x147.
					width  -= 20;
					height -= 18;
				}
				else if( type_==31){
					width  = 218;
					height = 186;
					titleStr = LT("執筆を頼む人");
					width  -= 20;
                    height -= 18;
				}
				else if( type_==24 ){
					width  = 218;
					height = 186;
					titleStr = LT("記者選択");
					width -= 20;
				}
				else if( type_==27 ){
					width  = 218;
					height = 186;
					titleStr = LT("記者選択");
					width -= 20;
				}
				else if( type_== TYPE_ITEM_CHARA_SELECT ){
					width = 218;
					height = 186;
					titleStr = LT("誰が使いますか");
					width -= 20;
				}
				// Applied to every type in the group, so types 20, 21 and 22 end at 218x165.
				height -= 21;
				
				// ret holds the window and box edges, read through the WNDRET_* indexes for all
				// placement below.
				int[] ret = DrawWindow( g, width, height, titleStr, 8, 24, 21, WNDFLAG_BOX, page_, list1_.Length);
				if( tabs_!=null ) DrawScroll( g, ret, tabs_.Length, 1, 0, TOUCHKEY_SCROLL );

				// Without tabs the card always shows page 0; otherwise the scroll position picks
				// the tab, and tab value 1 switches to the job-history page.
				int mode = tabs_==null ? 0 : tabs_[scrollValue_];
				int tx = ret[WNDRET_BOX_LEFT] + 10;
				int ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );

				// With no list the window shows chara_; with a list, page_ indexes list1_, which
				// holds character ids into apdat_.characters_.
				data.Character ch = list1_==null ? chara_ : this.apdat_.characters_[list1_[page_]];
				if(mode==0){
					int x2 = ret[WNDRET_BOX_RIGHT] - 90;

					g.SetColor(30,30,30);
					g.DrawString(LF( "11,," ), ch.name_, 83, ty, 2 );

					// Covering and writing windows mark the person who was chosen last time,
					// compared with the ids kept in the save ints; other types show the yearly
					// cost instead.
					if( type_==30 || type_==31 ){
						if(  (type_==30 && ch.id_==this.apdat_.save_.ints[main.AppData.SAVEI_LAST_COVER]) 
						  || (type_==31 && ch.id_==this.apdat_.save_.ints[main.AppData.SAVEI_LAST_WRITER]) )
						{
							g.SetColor(60,100,200);
							g.DrawString( LF("11,,"), LT("前回"),   ret[WNDRET_BOX_RIGHT]-5,  ty, 4 );
						}
					}
					else{
						g.SetColor(60,100,200);
						g.DrawString( LF("11,,"), LT("年俸"),   ret[WNDRET_BOX_RIGHT]-50,   ty, 4 );
						g.SetColor(30,30,30);
						g.DrawString( LF("11,,"), YEN(ch.cost_),   ret[WNDRET_BOX_RIGHT],   ty, 4 );
					}
					ty = ret[WNDRET_BOX_TOP] + 10;

					int ty3 = ty;
					int UNIT_HEIGHT = 18;

					int tx2 = ret[WNDRET_BOX_LEFT] + 10;
					// The figure is centred between the box's inner left edge and the status
					// column at x2, then nudged 10 px left.
					int tx3 = tx2 + (x2-tx2)/2;
					int ty2 = ty3;

					int HEIGHT = 60;
					tx3 -= 10;
					ty2 += HEIGHT - 7;
					int FRAME = 4;
					int FRAME2 = apdat_.GetBodyFrame( 4, loopCounter_ );

					// Characters out exploring use body 14 and swap between frames 1 and 2 every
					// 10 loop ticks: ticks 0 to 9 give 1, ticks 10 to 19 give 2.
					if( ch.CheckExplorer() ){
						FRAME = 14;
						FRAME2 = 1 + (loopCounter_/10)%2;
					}

					apdat_.DrawHuman( g,  tx3+10, ty2, FRAME, FRAME2, ch.id_ );

					ty3 = ty;
					ty3 += 4;
					data.JobData jbd = ch.GetJob();
					g.SetColor( 60, 100, 200 );
					g.DrawString( LF("10,-5,+1"), jbd.name_, ret[WNDRET_BOX_LEFT] +10, ty3 );

					apdat_.resCom_.DrawSebAnchor( g, x2-5-12 + (!Jp() ? 6 : 0),  ty3 +4, main.AppData.RESCOM_LEVEL, 4, 4 );
					apdat_.DrawJobLevel( g, x2-5 + (!Jp() ? 6 : 0), ty3, ch.GetJobLevel(), 4 );

					// The energy gauge sits three 18 px rows plus 7 below the top, at ty+61, under
					// the figure.
					ty3 = ty + UNIT_HEIGHT*2 + UNIT_HEIGHT;
					ty3 += 7;
					apdat_.resCom_.DrawSeb( g, ret[WNDRET_BOX_LEFT]+7, ty3,  main.AppData.RESCOM_POWER_STR );
					apdat_.DrawPowerGauge( g, ret[WNDRET_BOX_LEFT]+7+28,  ty3,  ch.energy_,  ch.GetStatus(0) );

					ty3 = ty;

					// One 18 px row per main status; type 30 highlights status 2 and type 31
					// highlights status 1.
					for(int ui=0;ui< data.Character.MAIN_STATUS.Length;ui++){
						int status = data.Character.MAIN_STATUS[ui];
						if( (type_==30 && status==2) || (type_==31 && status==1) ){
							g.SetColor(0,255,128);
							g.DrawRect2( x2+5- 4,  ty3-3,   ret[WNDRET_BOX_RIGHT]-10 - ( x2+5 )  +8 + (!Jp() ? 6 : 0),  UNIT_HEIGHT );
							
						}
						int icon = data.Character.GetStatusIcon(status);
						if( icon!= -1 ){
							apdat_.resCom_.DrawSeb( g, x2+5,  ty3-2,   main.AppData.RESCOM_ICON,  icon);
						}

						g.SetColor( 60,100,200 );
						g.DrawString( LF("10,-3,+1"), data.Character.STATUSNAME[status], x2+5+20,  ty3 );
						// Non-Japanese layouts shift the number 7 px right, matching the 6 px
						// shifts on the level and highlight.
						this.apdat_.DrawNumImage(  g ,  main.AppData.RESCOM_NUM17, ch.GetStatus(status),  ret[WNDRET_BOX_RIGHT]-10   + (!Jp() ? 7 : 0),   ty3 +1,  0,  4 );
						
						ty3 += UNIT_HEIGHT;
					}
					ty3 = ret[WNDRET_BOX_BOTTOM] - 20;
					g.SetColor( 60,100,200 );
					if(type_==21 || type_==22){
						string str = type_==21 ? ch.employComment_ : ch.layoffComment_;
						g.DrawString2( str,  120, ty3,  2 );
					}
					else if( type_==27 ){
						// A cost of -1 means no further level is possible, so a message replaces
						// the cost display.
						int cost = ch.GetLevelUpCost();
						if(cost==-1){
							g.DrawString( LT("最大レベルに達しています"), 120, ty3, 2 );
							
						}else
						{
							cost = ch.GetLevelUpCost();
							g.DrawString( LF("11,-13,"), LT("Lvｱｯﾌﾟに"),  ret[WNDRET_BOX_LEFT]+20,   ty3 );
							g.DrawString( LF("11,+10,"), LT("使用"),  ret[WNDRET_BOX_RIGHT]-20,   ty3,  4 );
							apdat_.resCom_.DrawSebAnchor( g,ret[WNDRET_BOX_RIGHT]-85 - (!Jp() ? 5 : 0),  ty3-4,  main.AppData.RESCOM_DATA,0,4 );

							FRAME = 32;
							// The cost uses number frame 39 instead of 32 when it is larger than
							// save int 15.
							if( cost > apdat_.save_.ints[15] ) FRAME = 39;
							apdat_.DrawNumImage( g, FRAME, cost,   ret[WNDRET_BOX_RIGHT]-55 - (!Jp() ? 5 : 0),  ty3,  0,  4 );
						}
					}
					else if(type_ == 24 ){
						g.DrawString2( LT("教育する人を選びます"), 120, ty3, 2 );
					}
					else if(type_ == TYPE_ITEM_CHARA_SELECT ){
						if( this.item_.itemId_==6 ){
							g.DrawString(  LT("転職する人を選びます"), 120,  ty3,  2 );
						}
						else if( this.item_.itemId_==10 ){
							g.DrawString(  LT("<0>を使う人を選択", this.item_.name_ ), 120, ty3,  2 );
						}
						else if( this.item_.Check(8) ){
							g.DrawString(  LT("ﾃｸﾆｯｸを使う人を選択")  , 120,  ty3,  2 );
						}
					}
					else if(type_== 20 && this.arg1_==1){
						g.DrawString(  LT("自社の記者の情報です"), 120,  ty3,  2 );
					}

					tx = ret[WNDRET_BOX_LEFT] + 5;
					int ty4 = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
					if(type_==21){
						g.SetColor( 60,100,200 );
						g.DrawString( LF(",-10,"), LT("契約金"), ret[WNDRET_BOX_LEFT]+10, ty4 );
						g.SetColor(30,30,30);
						// The red colour is set again before the button because the colour is
						// reset to black between the two draws.
						if( !this.apdat_.CheckMoney( ch.GetContractCost() ) ) g.SetColor(255,0,0);

						int costShift = 0;
						// Only the en-US language code moves the contract cost 20 px right.
						if( bririlin.unity.util.Language.GetLanguageCode()=="en-US"){
							costShift = 20;
						}

						g.DrawString( YEN( ch.GetContractCost() ), 130+costShift, ty4, 4 );
						g.SetColor(0,0,0);
						if( !this.apdat_.CheckMoney( ch.GetContractCost() ) ) g.SetColor(255,0,0);

                        // DrawCommand returns the button rectangle in command[0..3]. Every action
                        // button on this card registers touch key 2, so the handler must tell the
                        // actions apart by type_.
                        int[] command = DrawCommand(g, LT("雇用する"), ret[WNDRET_BOX_RIGHT] - 5 -15, ty4, 4, true, 5, true);
						surface.GameView.AddTouch(  g, 2, command[0], command[1], command[2], command[3] );
					}
					else if(type_==22){
						// A character who is exploring gets no dismiss button; the explored area's
						// name is shown instead.
						if(ch.CheckExplorer() ){
							g.SetColor( 60,100,200 );
							g.DrawString( LT("<0>を探検中です", this.apdat_.areaData_[this.apdat_.exploreArea_].name_ ),  120,  ty4,  2 );
						}
						else{
							g.SetColor( 60,100,200 );
                            int[] command = DrawCommand(g, LT("解雇する"), 120, ty4, 2, true, 10, true);
                            surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
						}
					}
					else if(type_==30){
						g.SetColor(0,0,0);
                        int[] command = DrawCommand(g, LT("取材開始"), 120, ty4, 2, true, 10, true);
                        surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
					}
					else if(type_==31){
						g.SetColor(0,0,0);
                        int[] command = DrawCommand(g, LT("執筆開始"), 120, ty4, 2, true, 10, true);
                        surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
					}
					else if(type_==24 ){
						g.SetColor( 60,100,200 );
                        int[] command = DrawCommand(g, LT("教育する"), 120, ty4, 2, true, 10, true);
                        surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
					}
					else if(type_==27 ){
						g.SetColor( 60,100,200 );
                        int[] command = DrawCommand(g, LT("ﾚﾍﾞﾙｱｯﾌﾟ"), 120, ty4, 2, true, 10, true);
                        surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
					}
					else if(type_== TYPE_ITEM_CHARA_SELECT ){

						// Item 10 offers no button once status 0 has reached 30.
						if( this.item_.itemId_==10 && ch.GetStatus(0)>=30 ){
							g.SetColor( 60, 100, 200 );
							g.DrawString( LT("これ以上体力アップ出来ません"),  120,  ty4,  2 );
						}else
						{
							g.SetColor(0,0,0);
                            int[] command = DrawCommand(g, LT("使う"), 120, ty4, 2, true, 10, true);
                            surface.GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
						}
					}
					else if(type_== 20 ){
						g.SetColor( 60,100,200 );
						g.DrawString(  LT("<0>の記者", apdat_.save_.strs[0]), 120, ty4,  2 );
					}

					if(ch.new_){
						this.apdat_.resCom_.DrawSeb( g, ret[WNDRET_BOX_LEFT]+3,  ret[WNDRET_BOX_TOP]+3,  main.AppData.RESCOM_NEW );
					}
					// Counts the frames each character id has been shown, so list2_ must be sized
					// to cover every character id.
					this.list2_[ ch.id_ ]++;
				}
				else if(mode==1){
					g.SetColor(30,30,30);
					g.DrawString( LF( "11,," ), LT("<0> 職務履歴", ch.name_), 125, ty, 2 );

					this.apdat_.DrawHuman( g,  ret[WNDRET_BOX_LEFT]+20, ty+12, 1, 2,  ch.id_ );

					ty = ret[WNDRET_BOX_TOP]+11;
					int UNIT_HEIGHT = 16;
					int UNIT_DIFF = 23;

					// Jobs fill two columns with rows 23 px apart: job 3 lands in row 1, right
					// column, at ty+23.
					for(int i=0;i<apdat_.jobData_.Length;i++){
						int y = ty + (i/2)*UNIT_DIFF;
						int[] lx = apdat_.GetEvenlyDivisionArea( ret[WNDRET_BOX_LEFT]+4, ret[WNDRET_BOX_RIGHT]-3, 4, i%2, 2 );

						data.JobData jbd = (data.JobData)this.apdat_.jobData_[i];
						// The slot position comes from i before this check, so undiscovered jobs
						// leave empty cells and do not close up the grid.
						if( ch.jobFind_[i]==false ) continue;
						
						g.SetColor(240,240,240);
						g.FillRect(lx[0], y, lx[1]-lx[0], UNIT_HEIGHT );

						if( ch.job_ == i){
							g.SetColor(0,255,128);
							g.DrawRect2(lx[0]-1,  y-1,  lx[1]-lx[0]+2,  UNIT_HEIGHT+2);
						}

						int ty2 = y+2;
						if(ch.job_ == i){
							g.SetColor(60,100,200);
						}
						else{
							g.SetColor(128,128,128);
						}
						g.DrawString( LF("10,,+1"), jbd.name_,  lx[0]+2, ty2 );

						if(ch.jobLevels_[i]>0){
							apdat_.resCom_.DrawSebAnchor( g,  lx[1]-14,  ty2+4,  main.AppData.RESCOM_LEVEL, 4, 4 );
							apdat_.DrawJobLevel( g, lx[1]-2, ty2, ch.jobLevels_[i], 4 );
						}

						if(ch.jobNew_[i]){
							this.apdat_.resCom_.DrawSeb( g, lx[0]-3, ty2-6, main.AppData.RESCOM_NEW);
							// Records that this job's NEW badge was drawn for this character.
							this.jobNewErase_[ch.id_][i] = true;
						}
					}						

					tx = ret[WNDRET_BOX_LEFT] + 5;
					ty = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
					g.SetColor( 60,100,200 );
					g.DrawString(  LT("アイテムを使うと転職出来ます"), 120, ty,  2 );
	
				}
			}
			else if( type_==23 ){
				int[] ret = DrawWindow( g, 218, 186, LT("記者の一覧"), 8, 24, 21, WNDFLAG_BOX, tab_, tabs_.Length );

				int tx = ret[WNDRET_BOX_LEFT] + 10;
				int ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );

				// The list is filtered by the current tab's value and drawn from list1_.
				this.DrawCharaList( g, ret, tabs_[tab_], list1_, 7 );

				ty = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
				g.SetColor( 60,100,200 );
				g.DrawString(  LT("タッチで詳細を確認します"),120,  ty,  2 );
				// The touch value carries the current tab with TOUCHKEY_SELECT set, so the handler can
				// tell which list was touched.
				surface.GameView.AddTouch(  g, 10, tx, ty, ret[WNDRET_BOX_RIGHT]-25, 10,  TOUCHKEY_SELECT|tabs_[tab_] );
			}
			else if( type_==29 ){
				long sb1=0;
				long sb2=0;
				long sb3=0;
				long sb4=0;
				long sb5=0;
				long sb6=0;
				long sb7=0;
				long sb8=0;
				long sb9=0;
				long sb10=0;
				long sb11=0;
				long sb12=0;
				long sb13=0;
				long sb14=0;
				long sb15=0;
				// Each sb value is milliseconds since tt1; they are shown only when Config.DEBUG
				// and a local visuals flag are both true.
				long tt1 = java.lang.JSystem.CurrentTimeMillis();

				int[] ret = DrawWindow( g, 230, 206, LT("企画会議"), 4, 8, 8, WNDFLAG_BOX );

				sb10 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				int tx = ret[WNDRET_BOX_LEFT] + 10;
				int ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );

				game.Map mp = this.apdat_.map_;

				ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );
				ty = ret[WNDRET_BOX_TOP]+6;

				int tx2 = ret[WNDRET_BOX_LEFT]+10;
				int ty2 = ret[WNDRET_BOX_BOTTOM]-104;

				int minx = int.MaxValue;
				int maxx = int.MinValue;
				int miny = int.MaxValue;
				int maxy = int.MinValue;

				sb11 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				// Builds a bounding box over the buildings in model table 11: the top-left comes
				// from each building's first map chip, the bottom-right from its mapchip_ plus 16
				// and 8.
				for( int i=0;i<apdat_.map_.modelTypeTable_[11].Size();i++ ){
					game.Building bd = (game.Building)apdat_.map_.modelTypeTable_[11].ElementAt(i);

					int x = bd.mapchips_[0][0].drawX_;
					int y = bd.mapchips_[0][0].drawY_;
					int w = bd.mapchip_.drawX_ + 16;
					int h = bd.mapchip_.drawY_ + 8;

					if( x<minx ){
						minx = x;
					}
					if( w>maxx ){
						maxx = w;
					}
					if( y<miny ){
						miny = y;
					}
					if( h>maxy ){
						maxy = h;
					}
				}

				sb12 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				if( meetingMan_.mode_==0 ){
					// In mode 0 the box slides from 20 px up to its resting place as
					// meetingMan_.frame_ advances, giving an entry motion.
					int df = bririlin.unity.graph.Graph.Easing(-20, 0, 10, meetingMan_.frame_, 25);
					miny += df;
					maxy += df;
				}
				sb13 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				maxx += 15; maxx = main.AppData.Clamp(maxx, mp.viewX_, mp.viewX_+mp.viewW_);
				maxy -= 7;  maxy = main.AppData.Clamp(maxy, mp.viewY_, mp.viewY_+mp.viewH_);
				// Only maxx and maxy come from the buildings; the view is then a fixed 107x93 area
				// ending there, for example maxx 300 gives minx 193, and clamping to the map view
				// can shrink it.
				minx = maxx - 230+93+30; minx = main.AppData.Clamp(minx, mp.viewX_, mp.viewX_+mp.viewW_);
				miny = maxy - 93; miny = main.AppData.Clamp(miny, mp.viewY_, mp.viewY_+mp.viewH_);

				int mw = maxx-minx;
				int mh = maxy-miny;

				int tx3 = tx2 - minx;
				int ty3 = ty2 - miny;
				// InitView must run before the objects are inserted; DrawView then renders them in
				// that area.
				InitView( tx2, ty2, minx, miny, maxx, maxy );
				sb14 = java.lang.JSystem.CurrentTimeMillis()-tt1;

				for(int i=0;i<meetingMan_.objects_.Size();i++){
					game.ViewObject vo = (game.ViewObject)meetingMan_.objects_.ElementAt(i);

					if(vo.type_==2 && vo.id_==-1) continue;

					int x = tx3 + vo.x_;
					int y = ty3 + vo.y_;
					game.Building bd = vo.on_;
					int dir = vo.dir_;
					int h = vo.h_;
					int div = -1;

					// Characters (type 2) carry a balloon flag like the comment list's: seni[3] if
					// set, plus 512 while seni[2]%3 is 1 or 2.
					if( vo.type_== 2 ){
						bool ujp = vo.h_>0;
						int fuki = 0;
						if( vo.comment_!= null ){
							int[] seni = (int[])vo.comment_[0];
							bririlin.unity.ui.TextLayout tl = (bririlin.unity.ui.TextLayout)vo.comment_[1];
							if( seni[3]!=-1 ) fuki = seni[3];
							bool yaji = seni[2] % 3>=1;
							if( yaji ) fuki |= 512;
						}
						// Bodies with BODY_PARAMS flag 5 get an extra object at sort key y*100-1,
						// so it is drawn just behind the character.
						if( main.AppData.BODY_PARAMS[ vo.seb_ ][5] == 1 ){
							int yy = vo.seb_ - 10;
							if( vo.frame_!=0 ) yy += 4;

							div = apdat_.InsertGameObject( 3, vo.type_, vo.id_, y*100-1, 13, yy, x, y-h );
							main.zext.ZHierarchy.Add( 3, bd.zobjId_, div );	
						}
						data.Character ch = apdat_.characters_[ vo.id_ ];
						div = apdat_.InsertGameObject( 3, vo.type_, vo.id_, y*100, vo.seb_, vo.frame_, x, y-h, fuki );
						// A positive height means the character stands on a building, so it is
						// linked into that building's z hierarchy.
						if(ujp){
							main.zext.ZHierarchy.Add( 3, bd.zobjId_, div );	
						}
					}
					else  {
						// Non-character objects sort by y*100 plus twice their height, so a taller
						// object on the same row sorts later.
						int sub = y*100 + vo.h_*2;
						div = apdat_.InsertGameObject( 3, vo.type_, vo.id_,  sub, vo.seb_, vo.frame_, x, y-h );
						if(bd!=null) main.zext.ZHierarchy.Add( 3, bd.zobjId_, div );
					}
				}
				sb15 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				DrawView( g, tx2, ty2, minx, miny, maxx, maxy );
				sb1 = java.lang.JSystem.CurrentTimeMillis()-tt1;

				//@movflies
				for(int i=0;i<meetingMan_.balls_.Size();i++){
					int[] bl = (int[])meetingMan_.balls_.ElementAt(i);
					
					// A ball in state -1 gets its start position 20 px above the member whose id
					// matches bl[5], then moves to state 0.
					if(bl[4]==-1){
						int[] mem = null;
						for(int mi=0;mi<meetingMan_.members_.Length;mi++){
							if( meetingMan_.members_[mi][0]==bl[5] ){
								mem = meetingMan_.members_[mi];
								break;
							}
						}
						bl[1] = tx3 + mem[5];
						bl[2] = ty3 + mem[6] -20;
						bl[4] = 0;
					}
				}

				if( meetingMan_.mode_==0 ){
					// Mode 0 fades a black cover from opaque to clear over 10 frames; mode 2 below
					// fades it back in over 6 frames from frame 5.
					int df =  bririlin.unity.graph.Graph.Easing(255, 0, 10, meetingMan_.frame_+1,0);
					g.SetRenderMode( 1, df, 255-df );
					g.SetColor(0,0,0);
					g.FillRect( tx2, ty2, maxx-minx, maxy-miny );

					g.SetRenderMode();
				}
				if(meetingMan_.mode_== 2){
					int df =  bririlin.unity.graph.Graph.Easing(0, 255, 6, meetingMan_.frame_-5,0);
					g.SetRenderMode( 1, df, 255-df );
					g.SetColor(0,0,0);
					g.FillRect( tx2, ty2, maxx-minx, maxy-miny );

					g.SetRenderMode();
				}

				//@menubar
				int x2=0;
				int y2=0;
				int w2=0;
				int h2=0;
				int px=0;
				int py=0;

				// The side panel starts 5 px right of the map view and runs to the box's right
				// edge.
				tx = tx2 + mw + 5;
				int boxRight = ret[WNDRET_BOX_RIGHT]-5;

				g.SetColor(0,0,0);
				g.DrawRect2(tx-1,  ty2-1, boxRight-tx+2,  mh+2 );
				g.SetColor(60,100,200);
				g.FillRect( tx, ty2, boxRight-tx, 17);
				g.SetColor(0,0,0);
				g.DrawRect2(tx-1,  ty2-1, boxRight-tx+2,  17+1 );

				//@title
				int x3 = tx;
				int y3 = ty2+2;

				g.SetColor(255,255,255);
				g.ClipRect( tx, y3-1, boxRight-tx, 14, true);

				//@title>scroll
				int tn = meetingMan_.featureNewName_==null? 1: 2;
				for(int i=0;i<tn;i++){
					string str = i==0 ? meetingMan_.featureName_ : meetingMan_.featureNewName_;
					int w = boxRight-tx;
					int strw = font.StringWidth(str);
					int sw2 = (w-strw)/2;
					int nameY = y3 + 13*i - meetingMan_.featureNameChange_;
					// A name wider than the panel gets a 20 px gap and is tiled across; only the
					// first name scrolls. For example, a scroll of -30 and a width of 140 give sw2
					// = -25, with copies at -25 and 115.
					if( strw>w ){
						strw += 20;
						sw2 = 0;
						if(i==0){
							sw2 = main.AppData.ClampMax( meetingMan_.featureScroll_+5, 0 ) % strw;
							meetingMan_.featureScroll_--;
						}
					}
					if( strw<w ) g.DrawString(str, tx+sw2, nameY);
					else{
						while(sw2<w){
							g.DrawString(str, tx+sw2, nameY);
							sw2+=strw;
						}
					}
				}

				g.PopClip();

				// This area below the title clips balls in state 1.
				x2 = tx;
				w2 = boxRight-tx;
				y2 = y3+15;
				h2 = ty2+mh-y2;

				//@item
				int paramNum = game.Magazine.MAIN_PARAMS.Length;
				for(int i=0;i<paramNum;i++){
					int param = game.Magazine.MAIN_PARAMS[i];

					int[] p = apdat_.GetEvenlyDivisionArea(tx, boxRight, 0, i, paramNum);

					px = p[2];
					py = ty2+mh- 42;

					// qlist2_ is created once and indexed by each MAIN_PARAMS value, so each value
					// must be below paramNum; it keeps each icon's x and y for the balls.
					if(qlist2_ == null) qlist2_ = java.util.JTool.MakeArray<int[][]>( new int[]{ paramNum, 2 } );
					qlist2_[param][0] = px;
					qlist2_[param][1] = py;


					int div = 0;
					// A nonzero animation step n picks the icon's vertical bounce from
					// ARTICLE_PARAM_ANIM[n-1].
					if( meetingMan_.featureParam_[ param ][1] != 0 ){
						div = ARTICLE_PARAM_ANIM[ meetingMan_.featureParam_[ param ][1]-1 ];
					}
					apdat_.DrawArticleNum( g, main.AppData.RESCOM_NUM13, meetingMan_.featureParam_[ param ][0], p[2], py+23, 2 );
					sb2 = java.lang.JSystem.CurrentTimeMillis()-tt1;

					apdat_.resCom_.DrawSebAnchor( g, px, py+div, main.AppData.RESCOM_ICON, game.Magazine.PARAMICONS[param],  2 );
					sb3 = java.lang.JSystem.CurrentTimeMillis()-tt1;
				}

				//@comment
				ty = ret[WNDRET_BOX_TOP]+6;
				int comh = 55;
				g.SetColor(104,151,240);
				g.SetColor(66,125,237);

				int clipX = ret[WNDRET_BOX_LEFT]+2;
				int clipY = ty-4;
				int clipW = ret[WNDRET_BOX_WIDTH]-5;
				int clipH = 62;
				g.SetClip( clipX,  clipY,  clipW, clipH );
				int TILE = 10;

				// Checkerboard of 10 px tiles behind the comments, with every odd row shifted one
				// tile left.
				int cy = 0;
				int n = 0;
				while(cy<clipH){
					int x = 0 - (n%2)*TILE;
					int j=0;
					while(x<clipW){
						if(j%2==0)
							g.SetColor(83,120,192);
						else
							g.SetColor(52,100,189);
						g.FillRect( clipX+x, clipY+cy, TILE, TILE );

						x+=TILE;
						j++;
					}
					cy+=TILE;
					n++;
				}
				g.ClearClip();

				g.SetColor(main.AppData.COLOR_RULED_LINE);
				g.DrawLine( ret[WNDRET_BOX_LEFT]+2, clipY+clipH, ret[WNDRET_BOX_RIGHT]-3, clipY+clipH, 1 );

				g.SetClip( 0, ty,  240, comh );
				// The comment list scrolls so its end stays visible: a commentHeight_ of 80 in the
				// 55 px area gives a scroll of 25, and a short list gives 0.
				int margin = meetingMan_.commentHeight_-comh;
				margin = main.AppData.ClampMin( margin, 0 );
				meetingMan_.commentScroll_ = margin;
				ty -= meetingMan_.commentScroll_;

				for(int i=0;i<meetingMan_.comments_.Size();i++){
					object[] cm = (object[])meetingMan_.comments_.ElementAt(i);
					int[] seni = (int[])cm[0];
					bririlin.unity.ui.TextLayout tl = (bririlin.unity.ui.TextLayout)cm[1];

					int charaId = seni[0];
					bool left = seni[1]==0;

					int th = tl.GetHeight();
					if( th==0 ) th = 12;
					// Only the last assignment counts: the bubble is the text width plus 10.
					int w = main.AppData.ClampMax( tl.GetTextWidth()+2, tl.GetRenderingWidth() );
					w = tl.GetTextWidth()+10;
					int h = th+5;
					int wSide = left ? 0 : -w;

					// Comments with no speaker are drawn as a centred bubble at x 120 with no
					// figure.
					if( charaId==-1 ){
						tx = 120 - w/2;

						if( java.lang.StringEx.Length( tl.GetText() )>0 ){
							DrawSideFukidashi( g, tx, ty, w, h,   -1 );
							tl.Draw( g, tx+5, ty+2 );
							sb4 = java.lang.JSystem.CurrentTimeMillis()-tt1;
						}
					}
					else{
						tx = left ? ret[WNDRET_BOX_LEFT] : ret[WNDRET_BOX_RIGHT];
						int dirmul = left ? 1:-1;

						int lparam = 0;
						if( seni[3]!=-1 ) lparam =seni[3];
						if( seni[2] % 3>=1 ) lparam |= 512;
						else lparam |= 256;

						// seni[2] counts frames while the text is still unfolding and returns to 0
						// when it ends, which drives the 512 and 256 flags above.
						if( tl.IsEnd() ){
							seni[2] = 0;
						}
						else seni[2]++;

						// Speakers on the left face direction 2 and those on the right face 0; the
						// bubble opens away from the figure.
						this.apdat_.DrawHuman( g, tx+13*dirmul, ty+h, 1, left? 2: 0, charaId, lparam );
						sb5 = java.lang.JSystem.CurrentTimeMillis()-tt1;

						if( java.lang.StringEx.Length( tl.GetText() )>0 ){
							DrawSideFukidashi( g, tx+25*dirmul+wSide, ty,  w,  h,   left? 1: 0 );
							tl.Draw( g, tx+25*dirmul+wSide+5, ty+2 );
							sb6 = java.lang.JSystem.CurrentTimeMillis()-tt1;
						}
					}

					ty += h + 2;
				}

				//@movnum

				for(int i=0;i<meetingMan_.balls_.Size();i++){
					int[] bl = (int[])meetingMan_.balls_.ElementAt(i);

					int param = bl[0];
					int x=bl[1], y=bl[2];
					int paramIcon = game.Magazine.PARAMICONS[param];

					// A ball in state 0 is clipped to the map. Once it reaches the map's top edge
					// it moves to state 1 at its parameter's icon column, where bl[2] becomes an
					// offset from that icon's saved y.
					if(bl[4]==0){
						g.SetClip( tx2, ty2, mw, mh );
						apdat_.resCom_.DrawSebAnchor( g, x, y, main.AppData.RESCOM_ICON, paramIcon,  66 );
						g.ClearClip();

						sb7 = java.lang.JSystem.CurrentTimeMillis()-tt1;
						if( y<= ty2+1 ){
							bl[4]=1;

							bl[1] = qlist2_[param][0];
							bl[2] = -50;
						}
					}
					else if(bl[4]==1){
						y = qlist2_[param][1] + bl[2];
						g.SetClip( x2, y2, w2, h2 );
						apdat_.resCom_.DrawSebAnchor( g, x, y, main.AppData.RESCOM_ICON, paramIcon,  2 );
						g.ClearClip();
						sb8 = java.lang.JSystem.CurrentTimeMillis()-tt1;
					}
				}

				//@titlebar
				tx = tx2 + mw + 5;
				boxRight = ret[WNDRET_BOX_RIGHT]-5;
				g.SetColor(60,100,200);

				g.SetColor(60,100,200);
				g.DrawString(  meetingMan_.paramHeaderText_, tx + ( boxRight - tx ) /2,  ty2+mh- 64, 2  );
				sb9 = java.lang.JSystem.CurrentTimeMillis()-tt1;

				surface.GameView.AddTouch( 5, 20 );

				bool visuals = false;
				bool visuals2 = false;
				if( bririlin.common.cfg.Config.DEBUG && visuals ){
					g.SetColor(0,0,0);
					g.FillRect( 5,40, 170, 75 );
					g.SetColor(   bririlin.unity.ui.Graphics.GetColorOfRGB( 0,255,0)  );
					g.DrawString( "me_a   : "+sb1 ,  10, 45 );
					g.DrawString( "me_b   : "+sb2 ,  100, 45 );
					g.DrawString( "me_c   : "+sb3 ,  10, 55 );
					g.DrawString( "me_d   : "+sb4 ,  100, 55 );
					g.DrawString( "me_e   : "+sb5 ,  10, 65 );
					g.DrawString( "me_f   : "+sb6 ,  100, 65 );
					g.DrawString( "me_g   : "+sb7 ,  10, 75 );
					g.DrawString( "me_h   : "+sb8 ,  100, 75 );
					g.DrawString( "me_i   : "+sb9 ,  10, 85 );
				}
				if( bririlin.common.cfg.Config.DEBUG && visuals2 ){
					g.SetColor(0,0,0);
					g.FillRect( 5,40, 170, 75 );
					g.SetColor(   bririlin.unity.ui.Graphics.GetColorOfRGB( 0,255,0)  );
					g.DrawString( "me_s   : "+sb10 ,  10, 45 );
					g.DrawString( "me_t   : "+sb11 ,  100, 45 );
					g.DrawString( "me_u   : "+sb12 ,  10, 55 );
					g.DrawString( "me_v   : "+sb13 ,  100, 55 );
					g.DrawString( "me_w   : "+sb14 ,  10, 65 );
					g.DrawString( "me_x   : "+sb15 ,  100, 65 );
				}
			}
			else if( type_==32 || type_==33 ){
				int[] ret = DrawWindow( g, 218, 162, LT("<0>さん", chara_.name_ ), 8, 24, 21,  WNDFLAG_BOX );

				int tx = ret[WNDRET_BOX_LEFT] + 10;
				int ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );

				ty = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );
				g.SetColor(60,100,200);
				if(type_ == 32 )
					g.DrawString( LT("取材中"), 120, ty,  2 );
				else if(type_==33)
					g.DrawString( LT("執筆中"), 120, ty,  2 );

				ty = ret[WNDRET_BOX_TOP]+12;
				int pw = 72;
				int ph = 62;
				int px = ret[WNDRET_BOX_LEFT]+10;
				int py = ret[WNDRET_BOX_BOTTOM]-30+10-ph;
				int tx2 = 0;
				int ty2 = 0;
				int frm2 = 0;

				// The covering scene draws the area background, then picks the pose from list2_[0]
				// (move flag) and list2_[1] (loop count).
				if(type_ == 32 ){
					//@back
					this.apdat_.resScene_.DrawSeb( g, px, py, 0, apdat_.areaData_[ this.magazine_.area_ ].image_ );

					tx2 = px + pw/2+5;
					ty2 = py + ph-1;
					int FRAME = 4;
					int FRAME2 = 0;

					int moveflag = list2_[0];
					int loopcount = list2_[1];
					if(moveflag==0){
						FRAME = 14;
						if(loopcount<4) FRAME2 = 0;
						else            FRAME2 = 1;
					}
					else if(moveflag==1){
						FRAME = 14;
						FRAME2 = 2;
					}
					else if(moveflag==2 ){
						FRAME = 14;
						// When moving with a count of 25, frame 1+(2%2)=1 is used; a negative
						// count holds frame 2.
						if(loopcount>=0) FRAME2 = 1 + (loopcount/10)%2;
						else             FRAME2 = 2;
					}else if(moveflag==99 ){
						FRAME = 4;
						FRAME2 = apdat_.GetBodyFrame( FRAME, loopcount );
					}

					this.apdat_.DrawHuman( g,  tx2, ty2,  FRAME, FRAME2,  chara_.id_, list2_[2] );

					//@effect
					g.SetRenderMode( 1, 160, 255 );
					// Each ary2_ entry is an x offset, a y offset and a frame, drawn
					// semi-transparent around the figure.
					for(int i=0;i<ary2_.Size();i++){
						int[] n =(int[])ary2_.ElementAt(i);
						this.apdat_.resBody_.DrawSeb( g, tx2+n[0], ty2+n[1],  33, n[2] );
					}
					g.SetRenderMode();
					surface.GameView.AddTouch( 5, 20 );
				}
				else{
					// The writing scene seats the character using the first buildings of model
					// tables 8 and 7. For type 33 the desk tool is drawn in two parts, before and
					// after the figure, so the figure sits between them.
					tx2 = px + pw/2+5;
					ty2 = py + ph-2-5;

					int px3 = tx2-8;
					int py3 = ty2-4;
					data.ChipModel md = ((game.Building)apdat_.map_.modelTypeTable_[8].FirstElement()).model_;
					data.ChipModel md2 = ((game.Building)apdat_.map_.modelTypeTable_[7].FirstElement()).model_;
					int onDir = 2;
					apdat_.resChip_[0].DrawSeb( g, px3, py3, md.seb_, onDir );
					apdat_.DrawHuman( g,  tx2, ty2 - md.GetOnHeight(onDir), 13, 6,  chara_.id_ );

					px3 = px3 + 0;
					py3 = py3 + 16;
					apdat_.resChip_[0].DrawSeb( g, px3, py3, md2.seb_, onDir );
					int[] toolPos = md2.GetDeskToolPosition(onDir);

					int body = 12;
					int pose = 6;
					int moveFlag = list2_[0];
					int loopCount = list2_[1];
					if(moveFlag==0){
						if(loopCount<4) pose = 0;
					}
					else if(moveFlag==2 ){
						if(loopCount==0 ) pose = 8;
					}else if(moveFlag==99 ){
						pose = 0;
					}

					if(type_==33)
						apdat_.resGame_.DrawSeb( g, px3+toolPos[0], py3+toolPos[1]-md2.GetOnHeight(onDir), 4, onDir, 1 );

					this.apdat_.DrawHuman( g,  tx2, ty2 - md.GetOnHeight(onDir), body, pose,  chara_.id_ );

					if(type_==33)
						apdat_.resGame_.DrawSeb( g, px3+toolPos[0], py3+toolPos[1]-md2.GetOnHeight(onDir), 4, onDir, 3 );

					surface.GameView.AddTouch( 5, 20 );
				}

				//@meter
				px = ret[WNDRET_BOX_LEFT]+10 + pw+10;
				py = ret[WNDRET_BOX_BOTTOM]-30;

				int FPP = game.Magazine.MAIN_PARAMS.Length;
				for(int i=0;i<FPP;i++){

					int param = game.Magazine.MAIN_PARAMS[i];
					int div = 0;

					// qlist1_[param] holds the shown value at index 0 and an animation step at
					// index 1, used as in the meeting panel.
					if( qlist1_[param][1] != 0 ){
						div = ARTICLE_PARAM_ANIM[ qlist1_[param][1]-1  ];
					}

					int[] p = apdat_.GetEvenlyDivisionArea(px, ret[WNDRET_BOX_RIGHT]-10, 0, i, FPP);
					apdat_.DrawArticleNum( g, main.AppData.RESCOM_NUM13, qlist1_[param][0], p[2], py, 2 );
					apdat_.resCom_.DrawSebAnchor( g, p[2], py- 23   +div,    main.AppData.RESCOM_ICON, game.Magazine.PARAMICONS[param],  2 );
				}

				//@parammovies
				int is_ = 0;
				int js = 1;
				int ks = 2;
				int ls = 3;
				g.SetClip( 0,  ret[WNDRET_BOX_TOP]+1,  240, 240 );
				// An ary1_ entry marked 1 at index 3 rises from the character; other entries rise
				// above the meter column of their parameter at index 0.
				for(int i=0;i<ary1_.Size();i++){
					int[] n = (int[])ary1_.ElementAt(i);

					int x=0,y=0;
					if( n[ls]==1 ){
						x = tx2;
						y = ty2-28+n[js];

						apdat_.resCom_.DrawSebAnchor( g, x, y, main.AppData.RESCOM_ICON, game.Magazine.PARAMICONS[ n[is_] ], 66 );
					}
					else{
						int[] pp = apdat_.GetEvenlyDivisionArea(px, ret[WNDRET_BOX_RIGHT]-10, 0, main.Util.Search(game.Magazine.MAIN_PARAMS, n[0] ), game.Magazine.MAIN_PARAMS.Length);
						x = pp[2];
						y = py- 23   + n[js];

						apdat_.resCom_.DrawSebAnchor( g, x, y, main.AppData.RESCOM_ICON, game.Magazine.PARAMICONS[ n[is_] ], 2 );
					}
				}
				g.ClearClip();

				//@movecount
				string str = "";
				// The counter shows only from the second round on; switch1_ replaces it with the
				// done text and adds the push prompt.
				if( list1_[0]>=2 ) str = LT("<0>回目", list1_[0] );
				if(switch1_) str = LT("完了");
				g.SetColor(60,100,200);
				g.DrawString( str, px+ (ret[WNDRET_BOX_RIGHT]-10-px)/2, py- 48,  2 );

				ty = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
				if(this.text_!=null ){
					g.SetColor(30,30,30);
					g.DrawString( text_, 120, ty,  2 );
				}
				if(switch1_){
					this.apdat_.resCom_.DrawSeb( g, ret[WNDRET_BOX_RIGHT]-5,  ret[WNDRET_BOTTOM]-3,  main.AppData.RESCOM_PUSH );
					// Advances the prompt's animation by one frame each time it is drawn.
					this.apdat_.resCom_.seb[ main.AppData.RESCOM_PUSH ].Frame();
					surface.GameView.AddTouch( 4, 20 );
				}
			}
			else if(type_ == 35 ){
				int[] ret = DrawWindow( g, 218, 186, LT("定期購読者層の変化"), 8, 24, 21, WNDFLAG_BOX );


				this.DrawSubscribersWindow( g, ret, true );
			}
			else{
				// Types not handled here go to _draw2.
				this._draw2(g);
			}
		}
	}
}
