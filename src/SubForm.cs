/*
 * SubForm.Init prepares one screen of the form according to type_. It runs the base
 * initialisation, resets jingle_ and frame_, and then a single if/else chain picks the branch for
 * type_. Each branch reads game state from apdat_ (characters, cities, items, areas, magazines,
 * banks and save_ slots) into the form's shared working fields, such as list1_, list2_, list3_,
 * qlist1_, clist1_, tabs_, newFlag_, page_, select_ and value1_ to value3_. Some branches also
 * start story events, play sounds, load resources or add menu entries. Several branches expect
 * fields like list1_, list2_, chara_, magazine_, training_, item_ or qlist1_ to be filled by
 * whoever set up the form before Init runs.
 */
namespace form
{
    using java.lang;
    using java.util;
    using bririlin.common.cfg;
    using bririlin.unity.ui;
    using bririlin.unity.util;

    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Fills the form's working state for the current type_ and returns true from its single
        /// return statement. Fields set by the caller are read and sometimes replaced here, so the
        /// form's type and its inputs must be assigned before this runs.
        /// </summary>
        public override bool Init()
        {
            // The base initialisation runs before the resets and branches below, so any value they
            // assign to the same fields replaces what the base set.
            base.Init();
            // -1 is the default jingle. It is replaced with 8 only by the new-item and new-city
            // notice branches and by the explore-bonus branch.
            this.jingle_ = -1;
            // frame_ starts at 0. The cover/write branch (types 32 and 0x21) later moves it to -4,
            // and the training branch sets 0 again.
            this.frame_ = 0;
            Vector temp_vector = new Vector();
            if (this.type_ == 2)
            {
                this.menus_ = null;
                this.apdat_.GetResearchInfo();
                // AddMenu takes a menu id and a 1/0 value computed from game state. In this branch
                // the entries are added in this order, and 0x1f is present only when
                // apdat_.Check(4) holds.
                this.AddMenu(0x12, 1);
                this.AddMenu(10, 1);
                // Menu 0x19 gets 1 only while exploreMode_ is 0 and save slot TYPE_MERGER_SELECT
                // is zero or negative. In every other case it is still added, but with 0.
                this.AddMenu(0x19, (this.apdat_.exploreMode_ == 0) && (this.apdat_.save_.ints[TYPE_MERGER_SELECT] <= 0) ? 1 : 0);
                this.AddMenu(0x15, 1);
                if (this.apdat_.Check(4))
                {
                    this.AddMenu(0x1f, 1);
                }
                this.AddMenu(14, 1);
                this.AddMenu(0, 1);
                this.value1_ = 0;
            }
            else if (this.type_ == 5)
            {
                // Counts the cities whose state_ is non-zero. Menu 0x24 is added only when at
                // least one such city exists, rather than being added with a 0 flag.
                int openCities = 0;
                for (int i = 0; i < this.apdat_.cityData_.Length; i++)
                {
                    data.CityData cityData = this.apdat_.cityData_[i];
                    if (cityData.state_ != 0)
                    {
                        openCities++;
                    }
                }
                this.AddMenu(0x1d, 1);
                this.AddMenu(30, 1);
                if (openCities > 0)
                {
                    this.AddMenu(0x24, 1);
                }
                // Menu 0x21 is added only when apdat_.Check(8) holds.
                if (this.apdat_.Check(8))
                {
                    this.AddMenu(0x21, 1);
                }
                // Counts the magazines that CheckBacknumber accepts. Menu 13 is added in every
                // case but gets 1 only when the count is positive, and the TYPE_BACKNUMBER branch
                // lists magazines by the same test.
                int backnumbers = 0;
                for (int j = 0; j < this.apdat_.magazines_.Size(); j++)
                {
                    game.Magazine magazine = (game.Magazine) this.apdat_.magazines_.ElementAt(j);
                    if (magazine.CheckBacknumber())
                    {
                        backnumbers++;
                    }
                }
                this.AddMenu(13, backnumbers > 0 ? 1 : 0);
            }
            else if (this.type_ == 7)
            {
                this.AddMenu(1, 1);
                this.AddMenu(2, 1);
                this.AddMenu(3, 1);
                this.AddMenu(4, 1);
                this.AddMenu(5, 1);
                this.AddMenu(9, 1);
            }
            else if (this.type_ == 4)
            {
                // A character with state_ 2 sets all three flags at once, so menus 0x10, 0x11 and
                // 12 share one condition. Menu 11 instead depends on save slot TYPE_NEW_KEYWORD
                // still being -1.
                bool hasStaff = false;
                bool hasStaff2 = false;
                bool hasStaff3 = false;
                for (int k = 0; k < this.apdat_.characters_.Length; k++)
                {
                    data.Character character = this.apdat_.characters_[k];
                    if (character.state_ == 2)
                    {
                        hasStaff3 = true;
                        hasStaff = true;
                        hasStaff2 = true;
                    }
                }
                this.AddMenu(0x10, hasStaff ? 1 : 0);
                this.AddMenu(0x11, hasStaff2 ? 1 : 0);
                this.AddMenu(11, this.apdat_.save_.ints[TYPE_NEW_KEYWORD] == -1 ? 1 : 0);
                this.AddMenu(12, hasStaff3 ? 1 : 0);
            }
            else if (this.type_ == 3)
            {
                // While CheckMakingMagazine is true, menu 32 takes the place of menu 15 and menu
                // 24 is added with 0. Otherwise menu 15 is enabled by CheckMakePossibleMagaze and
                // menu 24 gets 1.
                if (this.apdat_.CheckMakingMagazine())
                {
                    this.AddMenu(32, 1);
                }
                else
                {
                    this.AddMenu(15, this.CheckMakePossibleMagaze() ? 1 : 0);
                }
                this.AddMenu(24, this.apdat_.CheckMakingMagazine() ? 0 : 1);
                this.AddMenu(26, 1);
            }
            else if (this.type_ == 8)
            {
                this.AddMenu(6, 1);
                this.AddMenu(7, 1);
                this.AddMenu(8, 1);
            }
            else if (this.type_ == 9)
            {
                this.AddMenu(19, 1);
                this.AddMenu(20, 1);
            }
            else if (this.type_ == 6)
            {
                // The scan stops at the first item that passes Check(2) and has a positive stock,
                // since one such item is enough to give menu 0x1b a 1.
                bool hasUsableItem = false;
                for (int m = 0; m < this.apdat_.itemData_.Length; m++)
                {
                    data.ItemData itemData = this.apdat_.itemData_[m];
                    if (itemData.Check(2) && (itemData.GetStock() > 0))
                    {
                        hasUsableItem = true;
                        break;
                    }
                }
                // Menu 0x1c gets 1 when either of the first two counters returned by
                // GetResearchInfo is positive. Menus 0x17 and 0x16 are added with 1
                // unconditionally.
                int[] research = this.apdat_.GetResearchInfo();
                this.AddMenu(0x17, 1);
                this.AddMenu(0x1b, hasUsableItem ? 1 : 0);
                this.AddMenu(0x1c, ((research[0] > 0) || (research[1] > 0)) ? 1 : 0);
                this.AddMenu(0x16, 1);
            }
            else if (this.type_ == 12)
            {
                this.textLay_ = new TextLayout();
                // The text box size and line spacing depend on Jp(). Only the non-Jp layout also
                // sets a font size of 10.
                if (!Jp())
                {
                    this.textLay_.SetSize(186f, 124f);
                    this.textLay_.SetLineSpace(8);
                    this.textLay_.SetFontSize(10);
                }
                else
                {
                    this.textLay_.SetSize(146f, 124f);
                    this.textLay_.SetLineSpace(6);
                }
                // In debug builds SetTextCheckSize(-1) is applied before any text is set.
                if (Config.DEBUG)
                {
                    this.textLay_.SetTextCheckSize(-1);
                }
                this.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                // page_ selects the entry of apdat_.manualTexts_ to show, so it must be a valid
                // index into that array when this branch runs.
                this.textLay_.SetText(this.apdat_.manualTexts_[this.page_]);
                this.textLay_.Flush();
                // Eight event resource slots are allocated. eventIds_ holds the single id 7, and
                // SetEvent(0) is called only after both arrays exist.
                this.resEvents_ = new ResourceManager[8];
                this.eventIds_ = new int[] { 7 };
                this.SetEvent(0);
            }
            else if (this.type_ == 11)
            {
                // value1_ starts from save slot 8.
                this.value1_ = this.apdat_.save_.ints[8];
            }
            else if (this.type_ == 13)
            {
                // Opens a dialog whose first string is passed through LT and whose second string
                // is empty.
                this.InitDialog(LT("ゲームセーブ中"), string.Empty);
            }
            else if (this.type_ != 14)
            {
                // Type 14 never enters this block, so it gets no preparation beyond the common
                // resets and SetSoftlabel. Every type not handled by the branches above is handled
                // inside this block.
                if (this.type_ == 0x10)
                {
                    // Builds twelve score rows. points holds each row's raw value, edPoints_ holds
                    // the value scaled by POINT_MUL, and edItems_ holds the display text for the
                    // row.
                    long[] points = new long[12];
                    this.edItems_ = new string[12];
                    this.edPoints_ = new long[12];
                    this.edEffectPoints_ = new long[12];
                    // Debt adds, for each bank whose CheckDebt holds, sofcoDebt_ when the bank
                    // also passes Check(2) and repay_ otherwise.
                    long debt = 0L;
                    for (int i = 0; i < this.apdat_.bankData_.Length; i++)
                    {
                        data.BankData bank = this.apdat_.bankData_[i];
                        if (bank.CheckDebt())
                        {
                            if (bank.Check(2))
                            {
                                debt += bank.sofcoDebt_;
                            }
                            else
                            {
                                debt += bank.repay_;
                            }
                        }
                    }
                    // Raw values are filled as follows. Row 0 is lngs[0], row 1 is the debt, row 2
                    // is save slot 15, and row 3 is the subscriber total. Row 4 counts awards with
                    // a positive prizeCount_, row 6 is save slot TYPE_TOWNSPOT_SELECT, and rows 7
                    // and 8 count themes and areas with state_ 1. Row 9 is the town population and
                    // row 10 sums the levels of spots with state_ 1. Rows 5 and 11 are left at 0
                    // here.
                    points[0] = this.apdat_.save_.lngs[0];
                    points[1] = debt;
                    points[2] = this.apdat_.save_.ints[15];
                    points[3] = main.Util.Sum(this.apdat_.subscribers_);
                    for (int i = 0; i < this.apdat_.awardData_.Length; i++)
                    {
                        data.AwardData awardData = this.apdat_.awardData_[i];
                        if (awardData.prizeCount_ > 0)
                        {
                            points[4]++;
                        }
                    }
                    points[6] = this.apdat_.save_.ints[TYPE_TOWNSPOT_SELECT];
                    for (int i = 0; i < this.apdat_.themeData_.Length; i++)
                    {
                        if (this.apdat_.themeData_[i].state_ == 1)
                        {
                            points[7]++;
                        }
                    }
                    for (int i = 0; i < this.apdat_.areaData_.Length; i++)
                    {
                        if (this.apdat_.areaData_[i].state_ == 1)
                        {
                            points[8]++;
                        }
                    }
                    for (int i = 0; i < this.apdat_.spotData_.Length; i++)
                    {
                        if (this.apdat_.spotData_[i].state_ == 1)
                        {
                            points[10] += this.apdat_.spotData_[i].level_;
                        }
                    }
                    points[9] = this.apdat_.town_.population_;
                    // Each raw value times POINT_MUL[i] is truncated to int before being stored.
                    // Rows 5 and 11 store 0 at this point, because their raw values are still 0.
                    for (int i = 0; i < points.Length; i++)
                    {
                        this.edPoints_[i] = (int) (points[i] * POINT_MUL[i]);
                    }
                    // Row 5 becomes a subtotal of the scaled rows below POINT_PAGE[0]-1, skipping
                    // rows 5 and 11 themselves. For example, a POINT_PAGE[0] of 6 would add scaled
                    // rows 0 through 4.
                    for (int i = 0; i < (POINT_PAGE[0] - 1); i++)
                    {
                        if ((i == 5) || (i == 11))
                        {
                            continue;
                        }
                        points[5] += this.edPoints_[i];
                    }
                    this.edPoints_[5] = points[5];
                    // Row 11 is the same kind of subtotal, taken up to POINT_PAGE[1]-1. It also
                    // skips rows 5 and 11, so the first subtotal is not counted into the second.
                    for (int i = 0; i < (POINT_PAGE[1] - 1); i++)
                    {
                        if ((i == 5) || (i == 11))
                        {
                            continue;
                        }
                        points[11] += this.edPoints_[i];
                    }
                    this.edPoints_[11] = points[11];
                    // Each row's text replaces "<0>" in POINT_STR, using YEN for rows 0 and 1 and
                    // Comma for the rest. The text shows the raw points rather than the scaled
                    // edPoints_, except for rows 5 and 11, where points already holds the scaled
                    // subtotal.
                    for (int i = 0; i < this.edPoints_.Length; i++)
                    {
                        if (i == 0)
                        {
                            this.edItems_[i] = StringUtil.Replace(POINT_STR[i], "<0>", YEN(points[i]));
                        }
                        else if (i == 1)
                        {
                            this.edItems_[i] = StringUtil.Replace(POINT_STR[i], "<0>", YEN(points[i]));
                        }
                        else
                        {
                            this.edItems_[i] = StringUtil.Replace(POINT_STR[i], "<0>", Comma(points[i]));
                        }
                    }
                }
                else if (this.type_ == 10)
                {
                    // Type 10 only allocates eight event resource slots and calls SetEvent(0),
                    // without setting eventIds_ here.
                    this.resEvents_ = new ResourceManager[8];
                    this.SetEvent(0);
                }
                else if ((((this.type_ == 20) || (this.type_ == 0x15)) || ((this.type_ == 0x16) || (this.type_ == 0x18))) || (this.type_ == 0x1b))
                {
                    // Types 20, 0x15, 0x16, 0x18 and 0x1b share this branch. When a caller
                    // supplied human_ but not chara_, chara_ is taken from human_.
                    if ((this.human_ != null) && (this.chara_ == null))
                    {
                        this.chara_ = this.human_.GetCharacter();
                    }
                    // For 0x15, the caller-supplied list1_ of character indices is bubble-sorted
                    // ascending by contract cost. Adding 0x5f5e100 (100,000,000) to new_
                    // characters puts them after every other character whose cost is below that
                    // amount. For example, a new character costing 500 gets the key 100,000,500
                    // and sorts after an old one costing 900. Swaps happen only on a strictly
                    // greater key, so equal keys keep their order.
                    if (this.type_ == 0x15)
                    {
                        for (int i = 0; i < (this.list1_.Length - 1); i++)
                        {
                            for (int j = this.list1_.Length - 1; j > i; j--)
                            {
                                int contractCost = this.apdat_.characters_[this.list1_[j - 1]].GetContractCost();
                                if (this.apdat_.characters_[this.list1_[j - 1]].new_)
                                {
                                    contractCost += 0x5f5e100;
                                }
                                int nextCost = this.apdat_.characters_[this.list1_[j]].GetContractCost();
                                if (this.apdat_.characters_[this.list1_[j]].new_)
                                {
                                    nextCost += 0x5f5e100;
                                }
                                if (contractCost > nextCost)
                                {
                                    main.Util.ArrayChange(this.list1_, j - 1, j);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The other types rebuild list1_ from every character with state_ 2. page_
                        // is set to chara_'s position in that list and is left unchanged when
                        // chara_ is not among them.
                        Vector members = new Vector();
                        for (int i = 0; i < this.apdat_.characters_.Length; i++)
                        {
                            data.Character chara = this.apdat_.characters_[i];
                            if (chara.state_ == 2)
                            {
                                members.AddElement(new JInteger(i));
                                if (this.chara_ == chara)
                                {
                                    this.page_ = members.Size() - 1;
                                }
                            }
                        }
                        this.list1_ = main.Util.IntegerVectorToIntAry(members);
                    }
                    // list2_ holds one zeroed int per character, and jobNewErase_ holds one false
                    // flag per character and job pair. Both are sized from the full characters_
                    // array, not from list1_.
                    this.list2_ = new int[this.apdat_.characters_.Length];
                    this.jobNewErase_ = JTool.MakeArray<bool[][]>(new int[] { this.apdat_.characters_.Length, this.apdat_.jobData_.Length });
                    this.tabs_ = new int[] { 0, 1 };
                }
                else if (this.type_ == 0x17)
                {
                    // A list1_ supplied by the caller is kept. Only when it is null are characters
                    // with state_ 2 collected.
                    if (this.list1_ == null)
                    {
                        temp_vector = new Vector();
                        for (int i = 0; i < this.apdat_.characters_.Length; i++)
                        {
                            data.Character character = this.apdat_.characters_[i];
                            if (character.state_ == 2)
                            {
                                temp_vector.AddElement(new JInteger(i));
                            }
                        }
                        this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    }
                    // select_ moves to the position whose list1_ value equals chara_.id_. It keeps
                    // its previous value when no entry matches, and the last match wins if there
                    // are several.
                    if (this.chara_ != null)
                    {
                        for (int i = 0; i < this.list1_.Length; i++)
                        {
                            if (this.chara_.id_ == this.list1_[i])
                            {
                                this.select_ = i;
                            }
                        }
                    }
                    // ScrollUpdate receives the list length and 7 after select_ is settled, so
                    // scrolling is computed from the final selection.
                    this.ScrollUpdate(this.list1_.Length, 7);
                    this.tabs_ = new int[] { 0, 1 };
                }
                else if (this.type_ == 0x1d)
                {
                    // Type 0x1d hands the form itself to a new MeetingManager through Init(this),
                    // and then sets invalidKey_ to true.
                    this.meetingMan_ = new game.MeetingManager();
                    this.meetingMan_.Init(this);
                    this.invalidKey_ = true;
                }
                else if ((this.type_ == 30) || (this.type_ == 0x1f))
                {
                    // Type 30 runs event 0x76 and type 0x1f runs event 0x77. Neither is guarded by
                    // CheckAlreadyEvent, so the event runs every time this screen is prepared.
                    if (this.type_ == 30)
                    {
                        this.apdat_.ExecEvent(0x76);
                    }
                    else if (this.type_ == 0x1f)
                    {
                        this.apdat_.ExecEvent(0x77);
                    }
                    // A character qualifies when it has state_ 1 and passes Check(8), or when it
                    // has state_ 2 and is not an explorer according to CheckExplorer.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[i];
                        if (((character.state_ == 1) && character.Check(8)) || ((character.state_ == 2) && !character.CheckExplorer()))
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.list2_ = new int[this.apdat_.characters_.Length];
                    // The candidates are sorted descending by GetMagazineParamPower, using index 1
                    // for type 30 and index 0 for type 0x1f. A swap happens only on a strictly
                    // smaller value, so ties keep their original index order.
                    int paramIndex = (this.type_ == 30) ? 1 : 0;
                    for (int i = 0; i < (this.list1_.Length - 1); i++)
                    {
                        for (int j = this.list1_.Length - 1; j > i; j--)
                        {
                            if (this.apdat_.characters_[this.list1_[j - 1]].GetMagazineParamPower(paramIndex) < this.apdat_.characters_[this.list1_[j]].GetMagazineParamPower(paramIndex))
                            {
                                main.Util.ArrayChange(this.list1_, j - 1, j);
                            }
                        }
                    }
                    this.tabs_ = new int[] { 0 };
                }
                else if ((this.type_ == 32) || (this.type_ == 0x21))
                {
                    // Type 32 uses magazineCoverLog_ and type 0x21 uses magazineWriteLog_. The
                    // chosen array is changed in place by ArrayShift with chara_'s id before it is
                    // read, so chara_ and magazine_ must both be set for this branch.
                    int[] log = (this.type_ == 32) ? this.apdat_.magazineCoverLog_ : this.apdat_.magazineWriteLog_;
                    main.Util.ArrayShift(log, true, this.chara_.id_);
                    // list1_ gets 20 slots, and slot 2 receives the rolled power below. list2_,
                    // the 4 x 2 qlist1_, ary1_ and ary2_ start empty or zeroed.
                    this.list1_ = new int[20];
                    this.list2_ = new int[3];
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
                    this.ary1_ = new Vector();
                    this.ary2_ = new Vector();
                    this.list1_[0] = 0;
                    this.list1_[1] = 0;
                    this.list1_[2] = 0;
                    this.list1_[3] = 0;
                    this.list1_[4] = 0;
                    this.list1_[5] = 0;
                    this.list1_[6] = 0;
                    this.list1_[7] = 0;
                    int power = 0;
                    int streak = 0;
                    // streak is decided by comparing log[1] and log[2] with chara_.id_ after the
                    // shift. It is 1 when only log[1] matches, 2 when both match, 3 when only
                    // log[2] matches, and 0 when neither matches. The second test overwrites the
                    // first, so a double match ends at 2.
                    if (log[1] == this.chara_.id_)
                    {
                        streak = 1;
                    }
                    if ((log[1] == this.chara_.id_) && (log[2] == this.chara_.id_))
                    {
                        streak = 2;
                    }
                    if ((log[1] != this.chara_.id_) && (log[2] == this.chara_.id_))
                    {
                        streak = 3;
                    }
                    // Base power mixes two statuses: statuses 2 and 4 for type 32, and statuses 1
                    // and 3 for type 0x21. The first status is multiplied by TYPE_SHOP and the
                    // second by 20, and each product is divided by 100 with integer division.
                    if (this.type_ == 32)
                    {
                        power = (this.chara_.GetStatus(2) * TYPE_SHOP) / 100;
                        power += (this.chara_.GetStatus(4) * 20) / 100;
                    }
                    else if (this.type_ == 0x21)
                    {
                        power = (this.chara_.GetStatus(1) * TYPE_SHOP) / 100;
                        power += (this.chara_.GetStatus(3) * 20) / 100;
                    }
                    // A streak scales power by one of three percentages. The first applies when
                    // Random(2) returns 0. The second applies when that fails and Random(6)
                    // returns 0, and the third applies otherwise. For streak 1, a power of 80 in
                    // the 120 case becomes 96. A streak of 0 leaves power unchanged.
                    if (streak == 1)
                    {
                        if (main.Util.Random(2) == 0)
                        {
                            power = (power * 120) / 100;
                        }
                        else if (main.Util.Random(6) == 0)
                        {
                            power = (power * TYPE_MAGAZINE_FINISH) / 100;
                        }
                        else
                        {
                            power = (power * TYPE_SHOP) / 100;
                        }
                    }
                    else if (streak == 2)
                    {
                        // For streak 2, the three factors are TYPE_ADVERTISE_RESULT, 100 and
                        // TYPE_MAGAZINE_FINISH, each divided by 100 after multiplying.
                        if (main.Util.Random(2) == 0)
                        {
                            power = (power * TYPE_ADVERTISE_RESULT) / 100;
                        }
                        else if (main.Util.Random(6) == 0)
                        {
                            power = (power * 100) / 100;
                        }
                        else
                        {
                            power = (power * TYPE_MAGAZINE_FINISH) / 100;
                        }
                    }
                    else if (streak == 3)
                    {
                        // For streak 3, the factors are 120, 150 and 130 percent. A power of 50
                        // therefore becomes 60, 75 or 65 depending on the rolls.
                        if (main.Util.Random(2) == 0)
                        {
                            power = (power * 120) / 100;
                        }
                        else if (main.Util.Random(6) == 0)
                        {
                            power = (power * 150) / 100;
                        }
                        else
                        {
                            power = (power * 130) / 100;
                        }
                    }
                    this.list1_[2] = power;
                    // pattern is 3 for streak 2 and 4 for streak 3. Otherwise it is whatever
                    // Random(3) returns. It is added to 0xcd or to 210 to choose which event runs.
                    int pattern = 0;
                    if (streak == 2)
                    {
                        pattern = 3;
                    }
                    else if (streak == 3)
                    {
                        pattern = 4;
                    }
                    else
                    {
                        pattern = main.Util.Random(3);
                    }
                    // Save slot 6 receives chara_'s id before the events run, so those events can
                    // see which character was chosen.
                    this.apdat_.save_.ints[6] = this.chara_.id_;
                    if (this.type_ == 32)
                    {
                        // The event argument joins the names of magazine_'s area, theme and
                        // keyword with tab characters, in that order.
                        this.apdat_.ExecEvent(0xcd + pattern, (this.apdat_.areaData_[this.magazine_.area_].name_ + "\t") + this.apdat_.themeData_[this.magazine_.theme_].name_ + "\t" + this.apdat_.keywordData_[this.magazine_.keyword_].name_);
                    }
                    else if (this.type_ == 0x21)
                    {
                        this.apdat_.ExecEvent(210 + pattern, (this.apdat_.areaData_[this.magazine_.area_].name_ + "\t") + this.apdat_.themeData_[this.magazine_.theme_].name_ + "\t" + this.apdat_.keywordData_[this.magazine_.keyword_].name_);
                    }
                    // When arg1_ is 1, event 0x160 also runs, with the character's name as its
                    // argument.
                    if (this.arg1_ == 1)
                    {
                        this.apdat_.ExecEvent(0x160, this.chara_.name_);
                    }
                    // frame_ starts negative here, at -4, instead of the usual 0.
                    this.frame_ = -4;
                }
                else if (this.type_ == 0x23)
                {
                    // When no list1_ was supplied, ten changes are generated. Each change
                    // independently becomes 2 + Random(15) when Random(2) returns 0, and stays 0
                    // otherwise.
                    if (this.list1_ == null)
                    {
                        this.list1_ = new int[10];
                        for (int i = 0; i < this.list1_.Length; i++)
                        {
                            if (main.Util.Random(2) == 0)
                            {
                                this.list1_[i] = 2 + main.Util.Random(15);
                            }
                        }
                    }
                    // Each change, including one supplied by the caller, is clamped so that
                    // subscribers_[i] plus the change stays between 0 and 999 (0x3e7). For
                    // example, 995 subscribers with a change of 10 gives 4, and 3 subscribers with
                    // a change of -7 gives -3.
                    for (int i = 0; i < this.list1_.Length; i++)
                    {
                        this.list1_[i] = main.AppData.Clamp(this.list1_[i], -this.apdat_.subscribers_[i], 0x3e7 - this.apdat_.subscribers_[i]);
                    }
                }
                else if (this.type_ == 0x19)
                {
                    // Collects the trainings with state_ 1 and lays them out five per row. The row
                    // count is rounded up, so 7 trainings give (7+4)/5 = 2 rows and cells 7 to 9
                    // stay -1.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
                    {
                        if (this.apdat_.trainingData_[i].state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    int[] trainings = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((trainings.Length + 5) - 1) / 5, 5 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < trainings.Length; i++)
                    {
                        int column = i % 5;
                        int row = i / 5;
                        this.qlist1_[row][column] = trainings[i];
                    }
                    // newFlag_ holds one flag per entry in trainingData_, not per listed training.
                    this.newFlag_ = new bool[this.apdat_.trainingData_.Length];
                }
                else if ((this.type_ == 0x1a) || (this.type_ == 0x1c))
                {
                    // These are the column indices inside each qlist1_ row: the status before, the
                    // difference, the status after, the gain, and the current status.
                    int colBefore = 0;
                    int colDiff = 1;
                    int colAfter = 2;
                    int colGain = 3;
                    int colCurrent = 4;
                    this.frame_ = 0;
                    if (this.type_ == 0x1a)
                    {
                        // A bonus is possible only when the training has a positive cost_ and
                        // chara_.promising_ is positive. It is granted when save slot 0x1d equals
                        // 2 or when Random(100) is below bonusRatio_. Slot 0x1d is read here,
                        // before this branch increments it further down.
                        bool bonus = false;
                        if ((this.training_.cost_ > 0) && (this.chara_.promising_ > 0))
                        {
                            if (this.apdat_.save_.ints[0x1d] == 2)
                            {
                                bonus = true;
                            }
                            int bonusRatio = this.training_.bonusRatio_;
                            if (main.Util.Random(100) < bonusRatio)
                            {
                                bonus = true;
                            }
                        }
                        bool bigBonus = false;
                        // qlist1_ is sized 4 x 5. Row i matches effect i of the training and the
                        // status id EFFIDSTATUS[i].
                        this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { 4, 5 });
                        for (int i = 0; i < this.training_.effect_.Length; i++)
                        {
                            int statusId = data.TrainingData.EFFIDSTATUS[i];
                            int[] effect = this.training_.effect_[i];
                            // effect[0] is the base gain and effect[1] is the cap on the
                            // character's trained amount for that status. A bonus replaces the cap
                            // with 999.
                            int limit = effect[1];
                            int trained = this.chara_.trainingStatus_[statusId];
                            if (bonus)
                            {
                                limit = 0x3e7;
                            }
                            // The gain is jittered away from zero. A magnitude up to 3 adds
                            // Random(2), a magnitude up to 8 adds Random(|gain|/2), and larger
                            // magnitudes add Random(|gain|/4). For example, a gain of 6 becomes 6
                            // + Random(3), and -12 becomes -12 - Random(3). A gain of 0 stays 0.
                            int gain = effect[0];
                            if (gain > 0)
                            {
                                if (gain <= 3)
                                {
                                    gain += main.Util.Random(2);
                                }
                                else if (gain <= 8)
                                {
                                    gain += main.Util.Random(gain / 2);
                                }
                                else
                                {
                                    gain += main.Util.Random(gain / 4);
                                }
                            }
                            else if (gain < 0)
                            {
                                int absGain = JMath.Abs(gain);
                                if (absGain <= 3)
                                {
                                    gain -= main.Util.Random(2);
                                }
                                else if (absGain <= 8)
                                {
                                    gain -= main.Util.Random(absGain / 2);
                                }
                                else
                                {
                                    gain -= main.Util.Random(absGain / 4);
                                }
                            }
                            // rolled keeps the jittered gain so the code can later tell whether
                            // the limit check reduced it.
                            int rolled = gain;
                            if (gain > 0)
                            {
                                // ratio is trainingStatus_ as a percentage of the cap. At 100 or
                                // more the gain becomes 0. At TYPE_EXPLORE_RESULT or more it is
                                // halved, and at TYPE_MAGAZINE_FINISH or more it is halved when
                                // Random(2) returns 0. For example, 30 trained against a 999 cap
                                // gives ratio 3. Negative gains skip this check.
                                int ratio = (trained * 100) / limit;
                                if (ratio >= 100)
                                {
                                    gain = 0;
                                }
                                if (ratio >= TYPE_EXPLORE_RESULT)
                                {
                                    gain /= 2;
                                }
                                else if ((ratio >= TYPE_MAGAZINE_FINISH) && (main.Util.Random(2) == 0))
                                {
                                    gain /= 2;
                                }
                                // bigBonus is set when a bonus roll left some positive gain of at
                                // least 2 untouched by the cap check. One qualifying row is
                                // enough.
                                if (((rolled == gain) && (gain >= 2)) && bonus)
                                {
                                    bigBonus = true;
                                }
                            }
                            // The gain is clamped so the status stays between 0 and 999. For
                            // example, a status of 995 with a gain of 7 gives 4, and a status of 2
                            // with a gain of -5 gives -2.
                            int status = this.chara_.status_[statusId];
                            this.qlist1_[i][colGain] = main.AppData.Clamp(gain, -status, 0x3e7 - status);
                        }
                        // A big bonus doubles every positive gain, resets save slot 30 to 0, sets
                        // trainingBigBonus_, and uses up one promising_ point without going below
                        // 0. Without a big bonus, slot 30 is incremented.
                        if (bigBonus)
                        {
                            for (int i = 0; i < this.qlist1_.Length; i++)
                            {
                                if (this.qlist1_[i][colGain] > 0)
                                {
                                    this.qlist1_[i][colGain] *= 2;
                                }
                            }
                            this.apdat_.save_.ints[30] = 0;
                            this.trainingBigBonus_ = true;
                            this.chara_.promising_ = main.AppData.ClampMin(this.chara_.promising_ - 1, 0);
                        }
                        else
                        {
                            this.apdat_.save_.ints[30]++;
                        }
                        // This is a preview only. The gains are applied to a live status array so
                        // GetStatus can report the before and after values, and the saved copy is
                        // then written back. chara_.status_ is therefore unchanged when Init
                        // returns.
                        int[] saved = main.Util.ArrayCopy(this.chara_.status_);
                        for (int i = 0; i < this.training_.effect_.Length; i++)
                        {
                            int statusId = data.TrainingData.EFFIDSTATUS[i];
                            this.qlist1_[i][colCurrent] = this.chara_.GetStatus(statusId);
                            this.qlist1_[i][colBefore] = this.qlist1_[i][colCurrent];
                            this.chara_.status_[statusId] += this.qlist1_[i][colGain];
                            this.qlist1_[i][colAfter] = this.chara_.GetStatus(statusId);
                            // colDiff comes from the two GetStatus readings rather than from
                            // colGain directly. value2_ counts the rows where it is non-zero.
                            this.qlist1_[i][colDiff] = this.qlist1_[i][colAfter] - this.qlist1_[i][colBefore];
                        }
                        JSystem.Arraycopy(saved, 0, this.chara_.status_, 0, saved.Length);
                        // value3_ is the negated cost when the training's cost_ is negative, and 0
                        // otherwise.
                        this.value3_ = 0;
                        if (this.training_.cost_ < 0)
                        {
                            this.value3_ = -this.training_.cost_;
                        }
                        // A positive cost increments save slot 0x1d, capped at 0x7ffffffe
                        // (2,147,483,646), so repeated increments cannot overflow the int.
                        if (this.training_.cost_ > 0)
                        {
                            this.apdat_.save_.ints[0x1d] = main.AppData.ClampMax(this.apdat_.save_.ints[0x1d] + 1, 0x7ffffffe);
                        }
                        // Event 0x12d is ended after the preview has been computed.
                        this.apdat_.EndEvent(0x12d);
                    }
                    else if (this.type_ == 0x1c)
                    {
                        // Type 0x1c takes its gains from row jobLevel-1 of the current job's
                        // lvupStatus_, one for each MAIN_STATUS id. The job level must therefore
                        // be at least 1. Rows have 4 columns because the current-status column is
                        // not used in this branch.
                        data.JobData jobData = this.chara_.GetJob();
                        int jobLevel = this.chara_.GetJobLevel();
                        this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { data.Character.MAIN_STATUS.Length, 4 });
                        for (int i = 0; i < data.Character.MAIN_STATUS.Length; i++)
                        {
                            int statusId = data.Character.MAIN_STATUS[i];
                            this.qlist1_[i][colGain] = jobData.lvupStatus_[jobLevel - 1][statusId];
                        }
                        // Uses the same preview-and-restore approach as the training branch, so
                        // the character's stored statuses are left as they were.
                        int[] saved = main.Util.ArrayCopy(this.chara_.status_);
                        for (int i = 0; i < data.Character.MAIN_STATUS.Length; i++)
                        {
                            int statusId = data.Character.MAIN_STATUS[i];
                            this.qlist1_[i][colBefore] = this.chara_.GetStatus(statusId);
                            this.chara_.status_[statusId] += this.qlist1_[i][colGain];
                            this.qlist1_[i][colAfter] = this.chara_.GetStatus(statusId);
                            this.qlist1_[i][colDiff] = this.qlist1_[i][colAfter] - this.qlist1_[i][colBefore];
                        }
                        JSystem.Arraycopy(saved, 0, this.chara_.status_, 0, saved.Length);
                        // value3_ is cost_ times GetSalaryUpRatio divided by 100, rounded down to
                        // a multiple of 10. For example, a cost of 1234 with a ratio of 110 gives
                        // 135740/100 = 1357, then /10 = 135, then x10 = 1350.
                        this.value3_ = ((this.chara_.cost_ * this.chara_.GetSalaryUpRatio()) / 100) / 10;
                        this.value3_ *= 10;
                    }
                    // Counts the rows whose column 1 (colDiff) is non-zero, for both the training
                    // and the job-level branches.
                    this.value2_ = 0;
                    for (int i = 0; i < this.qlist1_.Length; i++)
                    {
                        if (this.qlist1_[i][1] != 0)
                        {
                            this.value2_++;
                        }
                    }
                }
                else if (this.type_ == 0x24)
                {
                    // qlist1_ row 0 holds a copy of the advertisement slots and row 1 a copy of
                    // the serial slots. The copies can be edited without changing apdat_ until
                    // they are written back.
                    this.qlist1_ = new int[2][];
                    this.qlist1_[0] = main.Util.ArrayCopy(this.apdat_.magazineAdvertisements_);
                    this.qlist1_[1] = main.Util.ArrayCopy(this.apdat_.magazineSerials_);
                    // Each slot is encoded in list1_ as row*100 + column. The second serial slot,
                    // for example, becomes 101. Decoding the code back into row and column relies
                    // on each row having fewer than 100 slots.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.qlist1_.Length; i++)
                    {
                        for (int j = 0; j < this.qlist1_[i].Length; j++)
                        {
                            temp_vector.AddElement(new JInteger((i * 100) + j));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.select_ = 0;
                    // Event 0x14e runs only the first time this screen opens, as checked by
                    // CheckAlreadyEvent.
                    if (!this.apdat_.CheckAlreadyEvent(0x14e))
                    {
                        this.apdat_.ExecEvent(0x14e);
                    }
                }
                else if ((this.type_ == TYPE_NEW_SPOT) || (this.type_ == TYPE_NEW_THEME) || (this.type_ == TYPE_NEW_AREA) || (this.type_ == TYPE_NEW_KEYWORD) || (this.type_ == TYPE_NEW_BANK) || (this.type_ == TYPE_GIFT) || (this.type_ == TYPE_NEW_AWARD) || (this.type_ == TYPE_NEW_SERIAL) || (this.type_ == TYPE_NEW_PROJECT))
                {
                    // The new-spot, theme, area, keyword, bank, gift, award, serial and project
                    // notices share event id 2 and jingle 8.
                    this.resEvents_ = new ResourceManager[8];
                    this.eventIds_ = new int[] { 2 };
                    this.SetEvent(0);
                    this.jingle_ = 8;
                }
                else if (this.type_ == TYPE_NEW_CITY)
                {
                    // The new-city notice differs only in using event id 6.
                    this.resEvents_ = new ResourceManager[8];
                    this.eventIds_ = new int[] { 6 };
                    this.SetEvent(0);
                    this.jingle_ = 8;
                }
                else if (this.type_ == TYPE_TOWN_ACCOUNTS)
                {
                    game.Town town = this.apdat_.town_;
                    // The accounts screen starts on page 0 in mode 0.
                    this.page_ = 0;
                    this.mode_ = 0;
                    Vector tabList = new Vector();
                    // AddPopulationLog is called before the log is read, so the window below
                    // includes the newest entry.
                    town.AddPopulationLog();
                    tabList.AddElement(new object[] { new JInteger(0), null });
                    // value1_ is the first log index shown, rounded down to an even number so that
                    // about ten of the newest entries are covered. A log size of 15 gives (6/2)*2
                    // = 6, covering entries 6 to 14. A size of 14 gives 4, and a size of 5 gives
                    // -4, which ClampMin with 0 turns into 0.
                    this.value1_ = main.AppData.ClampMin((((town.populationLog_.Size() - 10) + 1) / 2) * 2, 0);
                    this.value2_ = 0;
                    // value2_ ends as the largest logEntry[1] in that window, or 0 when no value
                    // in the window is positive.
                    for (int i = this.value1_; i < town.populationLog_.Size(); i++)
                    {
                        int[] logEntry = (int[]) town.populationLog_.ElementAt(i);
                        if (this.value2_ < logEntry[1])
                        {
                            this.value2_ = logEntry[1];
                        }
                    }
                    // The first tab is kind 0 with no table. Each city with votesWeek_ above 0
                    // adds a kind-1 tab whose table has 1 + cultureData_.Length rows of 3 ints.
                    // Row 0 holds the city id and its exchange friendship twice, and each
                    // following row holds a culture index and two zeros.
                    for (int i = 0; i < this.apdat_.cityData_.Length; i++)
                    {
                        data.CityData cityData = this.apdat_.cityData_[i];
                        if (cityData.votesWeek_ > 0)
                        {
                            int[][] rows = JTool.MakeArray<int[][]>(new int[] { 1 + this.apdat_.cultureData_.Length, 3 });
                            rows[0][0] = cityData.id_;
                            rows[0][1] = rows[0][2] = cityData.GetExchangeFriendship();
                            for (int j = 0; j < this.apdat_.cultureData_.Length; j++)
                            {
                                rows[1 + j][0] = j;
                                rows[1 + j][1] = rows[1 + j][2] = 0;
                            }
                            tabList.AddElement(new object[] { new JInteger(1), rows });
                        }
                    }
                    // The list is split into two parallel arrays: tabs_[i] holds the tab kind and
                    // clist1_[i] holds that tab's table.
                    this.tabs_ = new int[tabList.Size()];
                    this.clist1_ = new int[tabList.Size()][][];
                    for (int i = 0; i < tabList.Size(); i++)
                    {
                        object[] tab = (object[]) tabList.ElementAt(i);
                        this.tabs_[i] = ((JInteger) tab[0]).IntValue();
                        this.clist1_[i] = (int[][]) tab[1];
                    }
                }
                else if (this.type_ == TYPE_MAKE_MAGAZINE)
                {
                    // The theme comes from save slot 0x21. When that slot is -1, the first theme
                    // passing Check(2) is used instead.
                    this.area_ = this.apdat_.GetSampleBookArea();
                    int themeId = this.apdat_.save_.ints[0x21];
                    if (themeId == -1)
                    {
                        for (int i = 0; i < this.apdat_.themeData_.Length; i++)
                        {
                            data.ThemeData themeData = this.apdat_.themeData_[i];
                            if (themeData.Check(2))
                            {
                                themeId = i;
                                break;
                            }
                        }
                    }
                    this.theme_ = this.apdat_.themeData_[themeId];
                    // The keyword is chosen the same way, from save slot 0x22 or else the first
                    // keyword passing Check(2).
                    int keywordId = this.apdat_.save_.ints[0x22];
                    if (keywordId == -1)
                    {
                        for (int i = 0; i < this.apdat_.keywordData_.Length; i++)
                        {
                            data.KeywordData keywordData = this.apdat_.keywordData_[i];
                            if (keywordData.Check(2))
                            {
                                keywordId = i;
                                break;
                            }
                        }
                    }
                    this.keyword_ = this.apdat_.keywordData_[keywordId];
                    // When save slot TYPE_USE_ITEM_SELECT is 1 it is cleared, and event 0x150 then
                    // runs if slot 0x18 is non-zero and the event has not run before. Separately,
                    // whenever slot 0x18 is 0, event 0x150 runs unconditionally.
                    if (this.apdat_.save_.ints[TYPE_USE_ITEM_SELECT] == 1)
                    {
                        this.apdat_.save_.ints[TYPE_USE_ITEM_SELECT] = 0;
                        if ((this.apdat_.save_.ints[0x18] != 0) && !this.apdat_.CheckAlreadyEvent(0x150))
                        {
                            this.apdat_.ExecEvent(0x150);
                        }
                    }
                    if (this.apdat_.save_.ints[0x18] == 0)
                    {
                        this.apdat_.ExecEvent(0x150);
                    }
                }
                else if ((this.type_ == TYPE_MAGAZINE_FINISH) || (this.type_ == TYPE_MAGAZINE_INFO))
                {
                    // Both magazine screens use apdat_.magazine_ when no magazine_ was supplied.
                    if (this.magazine_ == null)
                    {
                        this.magazine_ = this.apdat_.magazine_;
                    }
                    // With four advertisement rows (rowCount 5), the form moves 13 units up on y_.
                    int rowCount = 1 + this.magazine_.advertiseArticle_.Length;
                    if (rowCount == 5)
                    {
                        this.y_ -= 13;
                    }
                    // qlist1_ rows start with an all-zero header row. Next comes {2, slot,
                    // ordinal} for each serial slot that is not -1, and then {1, slot, ordinal}
                    // for each advertisement slot whose spot is not -1. For example, serials {-1,
                    // 4, 7} give {2,1,0} and {2,2,1}.
                    temp_vector = new Vector();
                    temp_vector.AddElement(new int[3]);
                    int serialIndex = 0;
                    int serialCount = 0;
                    while (serialIndex < this.magazine_.serials_.Length)
                    {
                        if (this.magazine_.serials_[serialIndex] != -1)
                        {
                            temp_vector.AddElement(new int[] { 2, serialIndex, serialCount++ });
                        }
                        serialIndex++;
                    }
                    int advertIndex = 0;
                    int advertCount = 0;
                    while (advertIndex < this.magazine_.advertiseArticle_.Length)
                    {
                        if (this.magazine_.advertiseArticle_[advertIndex][0] != -1)
                        {
                            temp_vector.AddElement(new int[] { 1, advertIndex, advertCount++ });
                        }
                        advertIndex++;
                    }
                    this.qlist1_ = new int[temp_vector.Size()][];
                    for (int i = 0; i < temp_vector.Size(); i++)
                    {
                        this.qlist1_[i] = (int[]) temp_vector.ElementAt(i);
                    }
                }
                else if (this.type_ == TYPE_PRODUCE_AREA)
                {
                    // Lists areas with state_ 1 in a five-column grid padded with -1. page_ and
                    // select_ point at area_'s cell when area_ is set. The eighth listed area (i =
                    // 7) lands on row 1, column 2.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.areaData_.Length; i++)
                    {
                        data.AreaData areaData = this.apdat_.areaData_[i];
                        if (areaData.state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    int[] list = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((list.Length + 5) - 1) / 5, 5 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < list.Length; i++)
                    {
                        int row = i / 5;
                        int column = i % 5;
                        this.qlist1_[row][column] = list[i];
                        if ((this.area_ != null) && (this.area_.id_ == list[i]))
                        {
                            this.page_ = row;
                            this.select_ = column;
                        }
                    }
                    this.newFlag_ = new bool[this.apdat_.areaData_.Length];
                }
                else if (this.type_ == TYPE_THEME_SELECT)
                {
                    // Themes with state_ 1 fill a six-column grid. With 8 themes there are 2 rows,
                    // and the theme at i = 7 sets page_ 1 and select_ 1 when it is the current
                    // theme_.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.themeData_.Length; i++)
                    {
                        if (this.apdat_.themeData_[i].state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    int[] themes = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((themes.Length + 6) - 1) / 6, 6 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < themes.Length; i++)
                    {
                        int themeId = themes[i];
                        int row = i / 6;
                        int column = i % 6;
                        this.qlist1_[row][column] = themeId;
                        if ((this.theme_ != null) && (themeId == this.theme_.id_))
                        {
                            this.page_ = row;
                            this.select_ = column;
                        }
                    }
                    this.newFlag_ = new bool[this.apdat_.themeData_.Length];
                }
                else if (this.type_ == TYPE_KEYWORD_SELECT)
                {
                    // Keywords with state_ 1 are gridded the same way, six to a row, with the
                    // current keyword_'s cell selected.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.keywordData_.Length; i++)
                    {
                        if (this.apdat_.keywordData_[i].state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    int[] keywords = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((keywords.Length + 6) - 1) / 6, 6 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        int keywordId = keywords[i];
                        int row = i / 6;
                        int column = i % 6;
                        this.qlist1_[row][column] = keywordId;
                        if ((this.keyword_ != null) && (keywordId == this.keyword_.id_))
                        {
                            this.page_ = row;
                            this.select_ = column;
                        }
                    }
                    this.newFlag_ = new bool[this.apdat_.keywordData_.Length];
                }
                else if (this.type_ == TYPE_PUBLICITY_SELECT)
                {
                    // list1_ holds the indices of publicity entries with state_ 1. newFlag_ is
                    // sized by the full publicity array.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.publicityData_.Length; i++)
                    {
                        if (this.apdat_.publicityData_[i].state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.newFlag_ = new bool[this.apdat_.publicityData_.Length];
                }
                else if (this.type_ == TYPE_CITY_PLANNING)
                {
                }
                else if (this.type_ == TYPE_TOWNSPOT_LIST)
                {
                    // Town spot indices are sorted ascending by a key equal to id_, minus
                    // 10,000,000 (0x989680) when state_ is non-zero. Spots with a non-zero state
                    // therefore come first, each group ordered by id. The key and index arrays are
                    // swapped together so they stay aligned.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.town_.spots_.Size(); i++)
                    {
                        temp_vector.AddElement(new JInteger(i));
                    }
                    int[] spots = main.Util.IntegerVectorToIntAry(temp_vector);
                    int[] sortKeys = new int[spots.Length];
                    for (int i = 0; i < sortKeys.Length; i++)
                    {
                        game.TownSpot spot = (game.TownSpot) this.apdat_.town_.spots_.ElementAt(i);
                        sortKeys[i] = spot.id_;
                        if (spot.state_ != 0)
                        {
                            sortKeys[i] -= 0x989680;
                        }
                    }
                    for (int i = 0; i < (sortKeys.Length - 1); i++)
                    {
                        for (int j = sortKeys.Length - 1; j > i; j--)
                        {
                            if (sortKeys[j - 1] > sortKeys[j])
                            {
                                main.Util.ArrayChange(spots, j - 1, j);
                                main.Util.ArrayChange(sortKeys, j - 1, j);
                            }
                        }
                    }
                    // The sorted spots are laid out six per row and padded with -1. newFlag_ is
                    // sized by spotData_, not by the number of town spots.
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((spots.Length + 6) - 1) / 6, 6 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < spots.Length; i++)
                    {
                        int row = i / 6;
                        int column = i % 6;
                        this.qlist1_[row][column] = spots[i];
                    }
                    this.tabs_ = new int[] { 2, 1, 3 };
                    this.newFlag_ = new bool[this.apdat_.spotData_.Length];
                }
                else if (this.type_ == TYPE_ATTRACT_LIST)
                {
                    // Spots with state_ 1 that pass Check(8) are laid out six per row. Event 0xe0
                    // runs only on the first visit.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.spotData_.Length; i++)
                    {
                        data.SpotData spotData = this.apdat_.spotData_[i];
                        if ((spotData.state_ == 1) && spotData.Check(8))
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    int[] attractions = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((attractions.Length + 6) - 1) / 6, 6 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < attractions.Length; i++)
                    {
                        int row = i / 6;
                        int column = i % 6;
                        this.qlist1_[row][column] = attractions[i];
                    }
                    this.tabs_ = new int[] { 0, 3 };
                    if (!this.apdat_.CheckAlreadyEvent(0xe0))
                    {
                        this.apdat_.ExecEvent(0xe0);
                    }
                    this.newFlag_ = new bool[this.apdat_.spotData_.Length];
                }
                else if (this.type_ == TYPE_ATTRACT_SELECT)
                {
                }
                else if (this.type_ == TYPE_CONSTRUCT_START)
                {
                    // Starting construction plays sound effect 0x12 and prepares nothing else.
                    this.apdat_.PlaySe(0x12);
                }
                else if (this.type_ == TYPE_PROJECT_LIST)
                {
                    // MakeProjectList fills the list for this screen, and event 223 runs only
                    // once.
                    this.MakeProjectList();
                    if (!this.apdat_.CheckAlreadyEvent(223))
                    {
                        this.apdat_.ExecEvent(223);
                    }
                    this.newFlag_ = new bool[this.apdat_.projectData_.Length];
                }
                else if (this.type_ == TYPE_PROJECT_SELECT)
                {
                    // list3_ runs parallel to the caller-supplied list1_. It holds 1 for projects
                    // with state_ 1 and the project's enforceLevel_ otherwise.
                    this.list3_ = new int[this.list1_.Length];
                    for (int i = 0; i < this.list1_.Length; i++)
                    {
                        data.ProjectData projectData = this.apdat_.projectData_[this.list1_[i]];
                        if (projectData.state_ == 1)
                        {
                            this.list3_[i] = 1;
                        }
                        else
                        {
                            this.list3_[i] = projectData.enforceLevel_;
                        }
                    }
                }
                else if (this.type_ == TYPE_TOWN_CHANGE)
                {
                }
                else if (this.type_ == TYPE_EXCHANGE_SELECT)
                {
                    // Lists the cities accepted by CheckExchange. Event 159 is not guarded and
                    // runs on every visit.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.cityData_.Length; i++)
                    {
                        data.CityData cityData = this.apdat_.cityData_[i];
                        if (cityData.CheckExchange())
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.apdat_.ExecEvent(159);
                    this.newFlag_ = new bool[this.apdat_.cityData_.Length];
                }
                else if (this.type_ == TYPE_MERGER_SELECT)
                {
                    // Lists the cities accepted by CheckMerger. Event 156 likewise runs on every
                    // visit.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.cityData_.Length; i++)
                    {
                        data.CityData cityData = this.apdat_.cityData_[i];
                        if (cityData.CheckMerger())
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.apdat_.ExecEvent(156);
                    this.newFlag_ = new bool[this.apdat_.cityData_.Length];
                }
                else if (this.type_ == TYPE_ADVERT_LIST)
                {
                    // With spot_ set, select_ is spot_'s position in the caller-supplied list1_,
                    // or 0 when Search does not find it. ScrollUpdate then receives the list
                    // length and 6.
                    if (this.spot_ != null)
                    {
                        this.select_ = main.Util.Search(this.list1_, this.spot_.id_);
                        if (this.select_ < 0)
                        {
                            this.select_ = 0;
                        }
                        this.ScrollUpdate(this.list1_.Length, 6);
                    }
                    this.tabs_ = new int[] { 0, 1, 2 };
                    if (!this.apdat_.CheckAlreadyEvent(0x10a))
                    {
                        this.apdat_.ExecEvent(0x10a);
                    }
                    this.newFlag_ = new bool[this.apdat_.spotData_.Length];
                }
                else if (this.type_ == TYPE_SERIAL_LIST)
                {
                    // With serial_ set, select_ is found the same way, defaulting to 0, and
                    // ScrollUpdate receives 5.
                    if (this.serial_ != null)
                    {
                        this.select_ = main.Util.Search(this.list1_, this.serial_.id_);
                        if (this.select_ < 0)
                        {
                            this.select_ = 0;
                        }
                        this.ScrollUpdate(this.list1_.Length, 5);
                    }
                    this.tabs_ = new int[] { 0, 1 };
                    if (!this.apdat_.CheckAlreadyEvent(0x10b))
                    {
                        this.apdat_.ExecEvent(0x10b);
                    }
                    this.newFlag_ = new bool[this.apdat_.serialData_.Length];
                }
                else if (this.type_ == TYPE_BANK)
                {
                    // Event 0x89 runs on the first visit only.
                    if (!this.apdat_.CheckAlreadyEvent(0x89))
                    {
                        this.apdat_.ExecEvent(0x89);
                    }
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.bankData_.Length; i++)
                    {
                        data.BankData bank = this.apdat_.bankData_[i];
                        // Lists banks with state_ 1 unless they pass Check(2) and have neither a
                        // positive sofcoDebt_ nor a positive sofcoSuppleDebt_.
                        if (bank.state_ == 1)
                        {
                            if (!bank.Check(2) || ((bank.sofcoDebt_ > 0L) || (bank.sofcoSuppleDebt_ > 0L)))
                            {
                                temp_vector.AddElement(new JInteger(i));
                            }
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    // eventNum_[0xd7] is set to 1 directly, rather than through ExecEvent.
                    this.apdat_.eventNum_[0xd7] = 1;
                    this.newFlag_ = new bool[this.apdat_.bankData_.Length];
                }
                else if (this.type_ == TYPE_ADVERTISE_RESULT)
                {
                    // For each used advertisement slot, a pay row is built as {spot, 0, serial
                    // number, pay, pay bonus}. value1_ totals GetPay over those slots.
                    Vector payList = new Vector();
                    Vector expList = new Vector();
                    this.value1_ = 0;
                    for (int i = 0; i < this.magazine_.advertiseArticle_.Length; i++)
                    {
                        int spotId = this.magazine_.advertiseArticle_[i][0];
                        int serialNumber = this.magazine_.advertiseArticle_[i][1];
                        if (spotId == -1)
                        {
                            continue;
                        }
                        data.SpotData spotData = this.apdat_.spotData_[spotId];
                        int[] payRow = new int[10];
                        payRow[0] = spotId;
                        payRow[1] = 0;
                        payRow[2] = serialNumber;
                        payRow[3] = spotData.GetPay();
                        payRow[4] = spotData.GetPayBonus(serialNumber);
                        payList.AddElement(payRow);
                        this.value1_ += spotData.GetPay();
                        // An experience row {spot, current exp, exp gain} is added only for spots
                        // below maximum level, so clist1_[1] can be shorter than clist1_[0].
                        if (!spotData.CheckLevelMax())
                        {
                            int[] expRow = new int[10];
                            expRow[0] = spotId;
                            expRow[1] = spotData.exp_;
                            expRow[2] = spotData.GetExpUp(serialNumber);
                            expList.AddElement(expRow);
                        }
                    }
                    this.clist1_ = new int[2][][];
                    this.clist1_[0] = new int[payList.Size()][];
                    for (int i = 0; i < payList.Size(); i++)
                    {
                        this.clist1_[0][i] = (int[]) payList.ElementAt(i);
                    }
                    this.clist1_[1] = new int[expList.Size()][];
                    for (int i = 0; i < expList.Size(); i++)
                    {
                        this.clist1_[1][i] = (int[]) expList.ElementAt(i);
                    }
                }
                else if (this.type_ == TYPE_EXPLORE_AREA)
                {
                    // Each open area that has stages contributes {area, stage} pairs for stages 0
                    // up to arrivalStage_, limited by the area's stage count.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.areaData_.Length; i++)
                    {
                        data.AreaData areaData = this.apdat_.areaData_[i];
                        if ((areaData.state_ == 1) && (areaData.GetStageNum() != 0))
                        {
                            for (int stage = 0; (stage <= areaData.arrivalStage_) && (stage < areaData.GetStageNum()); stage++)
                            {
                                temp_vector.AddElement(new int[] { i, stage });
                            }
                        }
                    }
                    // The sort key is the entry's original position, plus 1000 (0x3e8) once the
                    // stage's explore ratio reaches 100. The ascending sort moves completed stages
                    // to the back and keeps the original order within each group. For example,
                    // keys 0, 1001 and 2 reorder entries as 0, 2, 1.
                    int[] sortKeys = new int[temp_vector.Size()];
                    for (int i = 0; i < temp_vector.Size(); i++)
                    {
                        int[] entry = (int[]) temp_vector.ElementAt(i);
                        sortKeys[i] = i;
                        data.AreaData areaData = this.apdat_.areaData_[entry[0]];
                        if (areaData.GetExploreRatio(entry[1]) >= 100)
                        {
                            sortKeys[i] += 0x3e8;
                        }
                    }
                    for (int i = 0; i < (sortKeys.Length - 1); i++)
                    {
                        for (int j = sortKeys.Length - 1; j > i; j--)
                        {
                            if (sortKeys[j - 1] > sortKeys[j])
                            {
                                main.Util.ArrayChange(sortKeys, j - 1, j);
                                main.Util.ArrayChange(temp_vector, j - 1, j);
                            }
                        }
                    }
                    this.qlist1_ = new int[temp_vector.Size()][];
                    for (int i = 0; i < this.qlist1_.Length; i++)
                    {
                        this.qlist1_[i] = (int[]) temp_vector.ElementAt(i);
                    }
                    // tabs_ holds two tabs, both of kind 0.
                    this.tabs_ = new int[2];
                    if (!this.apdat_.CheckAlreadyEvent(0x107))
                    {
                        this.apdat_.ExecEvent(0x107);
                    }
                }
                else if (this.type_ == TYPE_EXPLORE_CHARA)
                {
                    // Characters with state_ 2 are sorted descending by status 4. Each swap is
                    // mirrored in powers so that values and indices stay paired.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        if (this.apdat_.characters_[i].state_ == 2)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    int[] powers = new int[this.list1_.Length];
                    for (int i = 0; i < this.list1_.Length; i++)
                    {
                        powers[i] = this.apdat_.characters_[this.list1_[i]].GetStatus(4);
                    }
                    for (int i = 0; i < (powers.Length - 1); i++)
                    {
                        for (int j = powers.Length - 1; j > i; j--)
                        {
                            if (powers[j - 1] < powers[j])
                            {
                                main.Util.ArrayChange(powers, j - 1, j);
                                main.Util.ArrayChange(this.list1_, j - 1, j);
                            }
                        }
                    }
                    // selectList_ marks the list positions of characters already present in the
                    // caller-supplied list2_. Ids not found in the list are ignored.
                    this.selectList_ = new bool[this.list1_.Length];
                    for (int i = 0; i < this.list2_.Length; i++)
                    {
                        int found = main.Util.Search(this.list1_, this.list2_[i]);
                        if (found != -1)
                        {
                            this.selectList_[found] = true;
                        }
                    }
                    this.confirm_ = new int[this.apdat_.characters_.Length];
                    this.tabs_ = new int[] { 2, 1 };
                }
                else if (this.type_ == TYPE_EXPLORE_EDIT)
                {
                    // Sort key is status 4, plus 10,000 (0x2710) for members of the previous
                    // exploration party, so those members come first, and then the others by
                    // descending status. The first GetExplorerMax entries become list2_.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[i];
                        if (character.state_ != 2)
                        {
                            continue;
                        }
                        int status = character.GetStatus(4);
                        if ((this.apdat_.exploreLastMembers_ != null) && (main.Util.Search(this.apdat_.exploreLastMembers_, character.id_) != -1))
                        {
                            status += 0x2710;
                        }
                        temp_vector.AddElement(new int[] { i, status });
                    }
                    for (int i = 0; i < (temp_vector.Size() - 1); i++)
                    {
                        for (int j = temp_vector.Size() - 1; j > i; j--)
                        {
                            int[] prev = (int[]) temp_vector.ElementAt(j - 1);
                            if (prev[1] < ((int[]) temp_vector.ElementAt(j))[1])
                            {
                                main.Util.ArrayChange(temp_vector, j - 1, j);
                            }
                        }
                    }
                    Vector members = new Vector();
                    for (int i = 0; (i < temp_vector.Size()) && (i < this.apdat_.GetExplorerMax()); i++)
                    {
                        int[] entry = (int[]) temp_vector.ElementAt(i);
                        members.AddElement(new JInteger(entry[0]));
                    }
                    this.list2_ = main.Util.IntegerVectorToIntAry(members);
                    this.select_ = 0;
                }
                else if (this.type_ == TYPE_EXPLORE_EVENT)
                {
                    // value3_ starts at 5, passed to ClampMax with save slot 15 as the limit.
                    this.inputFig_ = 0;
                    this.inputMode_ = true;
                    this.value3_ = main.AppData.ClampMax(5, this.apdat_.save_.ints[15]);
                }
                else if (this.type_ == TYPE_EXPLORE_RESULT)
                {
                    // list1_[0] totals the amounts from opcode 0 or 0x20 scripts of logged events
                    // (kind 0) plus field 9 of kind-5 log entries. list1_[1] totals field 9 of
                    // kind-6 log entries.
                    data.AreaData areaData = this.apdat_.areaData_[this.apdat_.exploreArea_];
                    int exploreStage = this.apdat_.exploreStage_;
                    this.list1_ = new int[2];
                    Vector exploreObjectLog = this.apdat_.exploreObjectLog_;
                    for (int i = 0; i < exploreObjectLog.Size(); i++)
                    {
                        int[] logEntry = (int[]) exploreObjectLog.ElementAt(i);
                        int kind = logEntry[0];
                        if (kind == 0)
                        {
                            data.ExploreEventData eventData = this.apdat_.exploreEventData_[logEntry[1]];
                            for (int j = 0; j < eventData.execsScript_.Length; j++)
                            {
                                int[] script = eventData.execsScript_[j];
                                if ((script[0] == 0) || (script[0] == 0x20))
                                {
                                    this.list1_[0] += script[1];
                                }
                            }
                        }
                        else if (kind == 5)
                        {
                            this.list1_[0] += logEntry[9];
                        }
                        else if (kind == 6)
                        {
                            this.list1_[1] += logEntry[9];
                        }
                    }
                    // The stored mileage for the explored stage only grows: it is raised to
                    // explorePos_, capped at the stage length. For example, a length of 500, a
                    // position of 620 and a stored 300 give 500. A position of 250 leaves the
                    // stored 300 unchanged.
                    if (areaData.exploreStageMileage_[exploreStage] < this.apdat_.explorePos_)
                    {
                        areaData.exploreStageMileage_[exploreStage] = main.AppData.ClampMax(this.apdat_.explorePos_, areaData.GetExploreLength(exploreStage));
                    }
                }
                else if (this.type_ == TYPE_CHARGE_EDIT)
                {
                    // qlist1_ has two rows of GetChargeMax cells, filled with -1. Each character
                    // with state_ 2 and charge_ not -1 goes into row charge_, at the next free
                    // cell of that row.
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { 2, this.apdat_.GetChargeMax() });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    int[] counts = new int[2];
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[i];
                        if ((character.state_ == 2) && (character.charge_ != -1))
                        {
                            // charge_ selects a row and counts has two entries, so charge_ must be
                            // 0 or 1 here. No row may hold more characters than GetChargeMax.
                            this.qlist1_[character.charge_][counts[character.charge_]] = i;
                            counts[character.charge_]++;
                        }
                    }
                    // selects_ starts as four zeros, and event 0x131 runs only the first time.
                    this.selects_ = new int[4];
                    if (!this.apdat_.CheckAlreadyEvent(0x131))
                    {
                        this.apdat_.ExecEvent(0x131);
                    }
                }
                else if (this.type_ == TYPE_CHANGE_TENDENCY)
                {
                    // qlist1_ must arrive as two pairs: row 0 holds the current values and row 1
                    // the new ones. list1_ holds row 0 multiplied by 100, and list2_ holds the
                    // book design for each pair.
                    this.list1_ = new int[2];
                    this.list1_[0] = this.qlist1_[0][0] * 100;
                    this.list1_[1] = this.qlist1_[0][1] * 100;
                    this.list2_ = new int[] { game.Magazine.GetBookDesign(this.qlist1_[0][0], this.qlist1_[0][1]), game.Magazine.GetBookDesign(this.qlist1_[1][0], this.qlist1_[1][1]) };
                }
                else if (this.type_ == TYPE_CHALLENGE)
                {
                    // value2_ holds the challenge cost. A {chara id, -1} entry is appended to
                    // magazine_.challengeLog_ and the challenge frame is reset, so magazine_ must
                    // be set.
                    this.value2_ = this.chara_.GetChallengeCost();
                    this.challangeResult_ = new int[] { -1, 0, 0, 0 };
                    this.ary1_ = new Vector();
                    this.magazine_.challengeLog_.AddElement(new int[] { this.chara_.id_, -1 });
                    this.magazine_.challengeFrame_ = 0;
                }
                else if (this.type_ == TYPE_SHOP)
                {
                    // Offers items of category 0 that pass Check(4) and have state_ 1, and only
                    // when CheckBuyInfinity holds or the stock is zero or less.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.itemData_.Length; i++)
                    {
                        data.ItemData itemData = this.apdat_.itemData_[i];
                        if (((itemData.category_ != 0) || !itemData.Check(4)) || (itemData.state_ != 1))
                        {
                            continue;
                        }
                        if (itemData.CheckBuyInfinity() || (itemData.GetStock() <= 0))
                        {
                            temp_vector.AddElement(new JInteger(itemData.id_));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    // Sorts descending by id_ plus 1000 for new_ items. New items therefore come
                    // first, each group from the highest id down.
                    for (int i = 0; i < (this.list1_.Length - 1); i++)
                    {
                        for (int j = this.list1_.Length - 1; j > i; j--)
                        {
                            data.ItemData prevItem = this.apdat_.itemData_[this.list1_[j - 1]];
                            data.ItemData nextItem = this.apdat_.itemData_[this.list1_[j]];
                            int prevKey = prevItem.id_ + (prevItem.new_ ? 0x3e8 : 0);
                            int nextKey = nextItem.id_ + (nextItem.new_ ? 0x3e8 : 0);
                            if (prevKey < nextKey)
                            {
                                main.Util.ArrayChange(this.list1_, j - 1, j);
                            }
                        }
                    }
                    // Event 182 runs on the first visit and event 183 on every later one.
                    if (!this.apdat_.CheckAlreadyEvent(182))
                    {
                        this.apdat_.ExecEvent(182);
                    }
                    else
                    {
                        this.apdat_.ExecEvent(183);
                    }
                    this.value1_ = 0;
                    this.newFlag_ = new bool[this.apdat_.itemData_.Length];
                }
                else if (this.type_ == TYPE_USE_ITEM_SELECT)
                {
                    // Offers category-0 items that pass Check(2) and have a positive stock,
                    // listing them by id_.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.itemData_.Length; i++)
                    {
                        data.ItemData itemData = this.apdat_.itemData_[i];
                        if ((itemData.category_ == 0) && itemData.Check(2))
                        {
                            if (itemData.GetStock() > 0)
                            {
                                temp_vector.AddElement(new JInteger(itemData.id_));
                            }
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.newFlag_ = new bool[this.apdat_.itemData_.Length];
                }
                else if (this.type_ == TYPE_RESEARCH)
                {
                    // Lists category-1 items with state_ 1 or 2.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.itemData_.Length; i++)
                    {
                        data.ItemData itemData = this.apdat_.itemData_[i];
                        if (itemData.category_ == 1)
                        {
                            if ((itemData.state_ == 1) || (itemData.state_ == 2))
                            {
                                temp_vector.AddElement(new JInteger(itemData.id_));
                            }
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    // Ascending sort key: id_, plus 100,000 (0x186a0) for state_ 1, plus 10,000
                    // (0x2710) when the item is not new_. With ids below 10,000, the order is new
                    // state-2 items, then other state-2 items, then new state-1 items, then the
                    // rest.
                    for (int i = 0; i < (this.list1_.Length - 1); i++)
                    {
                        for (int j = this.list1_.Length - 1; j > i; j--)
                        {
                            data.ItemData prevItem = this.apdat_.itemData_[this.list1_[j - 1]];
                            int id = prevItem.id_;
                            if (prevItem.state_ == 1)
                            {
                                id += 0x186a0;
                            }
                            if (!prevItem.new_)
                            {
                                id += 0x2710;
                            }
                            data.ItemData nextItem = this.apdat_.itemData_[this.list1_[j]];
                            int nextId = nextItem.id_;
                            if (nextItem.state_ == 1)
                            {
                                nextId += 0x186a0;
                            }
                            if (!nextItem.new_)
                            {
                                nextId += 0x2710;
                            }
                            if (id > nextId)
                            {
                                main.Util.ArrayChange(this.list1_, j - 1, j);
                            }
                        }
                    }
                    this.list2_ = new int[this.apdat_.itemData_.Length];
                    // Event 0x15f is ended once the list has been built.
                    this.apdat_.EndEvent(0x15f);
                }
                else if (this.type_ == TYPE_RECRUIT_SELECT)
                {
                    // list1_ stores each recruit's id_ rather than its array position. list2_ and
                    // newFlag_ are sized by the full recruit array.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.recruitData_.Length; i++)
                    {
                        data.RecruitData recruitData = this.apdat_.recruitData_[i];
                        if (recruitData.state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(recruitData.id_));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.list2_ = new int[this.apdat_.recruitData_.Length];
                    this.newFlag_ = new bool[this.apdat_.recruitData_.Length];
                }
                else if (this.type_ == TYPE_ITEM_CHARA_SELECT)
                {
                    // Starts from characters with state_ 2. Items passing Check(TYPE_TOWN_CHANGE)
                    // skip characters whose charge_ is not 0, and items passing Check(0x100) skip
                    // explorers.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[i];
                        if (character.state_ != 2)
                        {
                            continue;
                        }
                        if (this.item_.Check(TYPE_TOWN_CHANGE) && (character.charge_ != 0))
                        {
                            continue;
                        }
                        if (this.item_.Check(0x100) && character.CheckExplorer())
                        {
                            continue;
                        }
                        temp_vector.AddElement(new JInteger(i));
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.list2_ = new int[this.apdat_.characters_.Length];
                }
                else if (this.type_ == TYPE_JOB_SELECT)
                {
                    // Offers every job the character has found except its current job.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.jobData_.Length; i++)
                    {
                        data.JobData jobData = this.apdat_.jobData_[i];
                        if (this.chara_.jobFind_[i] && (jobData.id_ != this.chara_.job_))
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    // The list is padded with -1 up to six entries, so it has at least six items
                    // even when few jobs qualify.
                    while (temp_vector.Size() < 6)
                    {
                        temp_vector.AddElement(new JInteger(-1));
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    // Row 0 of qlist1_ holds the character's statuses 0 to 4 for comparison. Row 1
                    // stays zero.
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { 2, 5 });
                    for (int i = 0; i < 5; i++)
                    {
                        this.qlist1_[0][i] = this.chara_.GetStatus(i);
                    }
                    this.jobNewErase_ = JTool.MakeArray<bool[][]>(new int[] { this.apdat_.characters_.Length, this.apdat_.jobData_.Length });
                }
                else if (this.type_ == TYPE_USE_TECHNOROGY)
                {
                    // value1_ is derived from the item's itemId_: 0 gives 2, 1 gives 0, 2 gives 1
                    // and 3 gives 3. Any other id leaves it at -1.
                    this.challangeResult_ = new int[] { -1, 0, 0, 0 };
                    this.ary1_ = new Vector();
                    this.mode_ = 2;
                    this.frame_ = 0;
                    this.value1_ = -1;
                    if (this.item_.itemId_ == 0)
                    {
                        this.value1_ = 2;
                    }
                    else if (this.item_.itemId_ == 1)
                    {
                        this.value1_ = 0;
                    }
                    else if (this.item_.itemId_ == 2)
                    {
                        this.value1_ = 1;
                    }
                    else if (this.item_.itemId_ == 3)
                    {
                        this.value1_ = 3;
                    }
                }
                else if (this.type_ == TYPE_AWARD_INFO)
                {
                    // Lists awards with state_ 1.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.awardData_.Length; i++)
                    {
                        data.AwardData awardData = this.apdat_.awardData_[i];
                        if (awardData.state_ == 1)
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    this.newFlag_ = new bool[this.apdat_.awardData_.Length];
                }
                else if (this.type_ == TYPE_NEXT_STAGE)
                {
                    // Plays jingle -1 on entering the next stage.
                    this.apdat_.PlayJingle(-1);
                }
                else if (this.type_ == TYPE_EXPLORE_BONUS)
                {
                    // qlist1_ holds five bonus values for each character in the caller-supplied
                    // list1_.
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { this.list1_.Length, 5 });
                    for (int i = 0; i < this.list1_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[this.list1_[i]];
                        int exploreBonusCount = character.exploreBonusCount_;
                        for (int j = 0; j < this.qlist1_[i].Length; j++)
                        {
                            int bonus = 0;
                            if (j == 0)
                            {
                                // Column 0 is 3, 2 or 1 for exploreBonusCount values 0, 1 and 2,
                                // and 0 beyond that. Check(0x80) overrides it to 2. It is then
                                // capped at 30 minus status 0, so a character with status 29 gets
                                // at most 1.
                                if (exploreBonusCount == 0)
                                {
                                    bonus = 3;
                                }
                                else if (exploreBonusCount == 1)
                                {
                                    bonus = 2;
                                }
                                else if (exploreBonusCount == 2)
                                {
                                    bonus = 1;
                                }
                                if (character.Check(0x80))
                                {
                                    bonus = 2;
                                }
                                bonus = main.AppData.ClampMax(bonus, 30 - character.GetStatus(0));
                            }
                            else if (exploreBonusCount < 2)
                            {
                                bonus = 5;
                            }
                            else if (exploreBonusCount < 4)
                            {
                                bonus = 4;
                            }
                            else if (exploreBonusCount < 7)
                            {
                                bonus = 3;
                            }
                            else if (exploreBonusCount < 11)
                            {
                                bonus = 2;
                            }
                            else
                            {
                                bonus = 1;
                            }
                            this.qlist1_[i][j] = bonus;
                        }
                    }
                    this.jingle_ = 8;
                }
                else if (this.type_ == TYPE_BACKNUMBER)
                {
                    // list1_ holds positions in apdat_.magazines_, not magazine ids.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.magazines_.Size(); i++)
                    {
                        game.Magazine magazine = (game.Magazine) this.apdat_.magazines_.ElementAt(i);
                        if (magazine.CheckBacknumber())
                        {
                            temp_vector.AddElement(new JInteger(i));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    // Six-column grid of magazine indices that CheckBacknumber accepts.
                    this.qlist1_ = JTool.MakeArray<int[][]>(new int[] { ((this.list1_.Length + 6) - 1) / 6, 6 });
                    main.Util.ArrayInit(this.qlist1_, -1);
                    for (int i = 0; i < this.list1_.Length; i++)
                    {
                        int row = i / 6;
                        int column = i % 6;
                        this.qlist1_[row][column] = this.list1_[i];
                    }
                }
                else if (this.type_ == TYPE_EMPLOY_MENU)
                {
                    // Adds two menu entries and pins the menu to the left edge. y_ leaves room for
                    // 25 (0x19) units per entry plus 3, and 14 more above the bottom edge. For
                    // example, a game height of 320 gives 320 - 53 - 14 = 253.
                    this.AddMenu(0x22, 1);
                    this.AddMenu(0x23, 1);
                    this.x_ = 0;
                    this.y_ = (this.view_.GetGameHeight() - ((this.menus_.Length * 0x19) + 3)) - 14;
                    this.list2_ = new int[2];
                }
                else if (this.type_ == TYPE_NEWGAME)
                {
                    JarInflater inflater = null;
                    try
                    {
                        // Reads record (1, 2) into a JarInflater and loads two resource sets from
                        // it, each with argument 3.
                        inflater = new JarInflater(RecordStore.ReadRecord(1, 2));
                        this.resEvents_ = new ResourceManager[2];
                        this.resEvents_[0] = new ResourceManager("img0.inf", "seb0.inf", null, null, null, null, null);
                        this.resEvents_[0].Load(inflater, 3);
                        this.resEvents_[1] = new ResourceManager("img7.inf", "seb7.inf", null, null, null, null, null);
                        this.resEvents_[1].Load(inflater, 3);
                    }
                    finally
                    {
                        // The finally block closes the inflater even if a load throws. The null
                        // check covers a failure inside the constructor.
                        if (inflater != null)
                        {
                            inflater.Close();
                        }
                        inflater = null;
                    }
                }
                else if (this.type_ == TYPE_CITY_INFO)
                {
                    // A list1_ supplied by the caller is kept. Otherwise it is filled with the ids
                    // of cities whose state_ is non-zero.
                    if (this.list1_ == null)
                    {
                        temp_vector = new Vector();
                        for (int i = 0; i < this.apdat_.cityData_.Length; i++)
                        {
                            data.CityData cityData = this.apdat_.cityData_[i];
                            if (cityData.state_ != 0)
                            {
                                temp_vector.AddElement(new JInteger(cityData.id_));
                            }
                        }
                        this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                    }
                    this.newFlag_ = new bool[this.apdat_.cityData_.Length];
                }
                else if (this.type_ == TYPE_OFFICE_INFO)
                {
                    // list1_ stores the id_ of each character with state_ 2, not its array
                    // position.
                    temp_vector = new Vector();
                    for (int i = 0; i < this.apdat_.characters_.Length; i++)
                    {
                        data.Character character = this.apdat_.characters_[i];
                        if (character.state_ == 2)
                        {
                            temp_vector.AddElement(new JInteger(character.id_));
                        }
                    }
                    this.list1_ = main.Util.IntegerVectorToIntAry(temp_vector);
                }
            }
            // Every type, including 14, reaches SetSoftlabel after its fields are prepared.
            this.SetSoftlabel();
            return true;
        }
    }
}
