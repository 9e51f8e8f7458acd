/*
 * Closes a sub-form and clears the "New" markers on the entries it showed. Finish first releases
 * the temporary image and the resource events. It then uses type_ to pick which apdat_ table to
 * update, reading the matching list2_, newFlag_ or erase arrays. If a deferred event was queued,
 * it runs that event's script last. Resume only defers to the base class.
 */
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // 終了
        public override bool Finish()
        {
            // The base Finish runs before any local cleanup, and its return value is ignored.
            base.Finish();
            if (imgTmp_ != null)
            {
                // The field is set to null after disposal, so a repeated Finish skips this block
                // instead of disposing the image again.
                imgTmp_.Dispose();
                imgTmp_ = null;
            }
            if (resEvents_ != null)
            {
                // Events are disposed from the last slot to the first. Every slot is nulled, even
                // one that was already null, and then the whole array is dropped.
                for (int i = resEvents_.Length - 1; i >= 0; --i)
                {
                    if (resEvents_[i] != null)
                    {
                        resEvents_[i].Dispose();
                    }
                    resEvents_[i] = null;
                }
                resEvents_ = null;
            }
            // These types read list2_ by character index. A positive entry clears that character's
            // flag, while zero or a negative entry leaves it set. list2_ must not be longer than
            // apdat_.characters_.
            if (type_ == 20 ||
                type_ == 21 ||
                type_ == 22 ||
                type_ == 24 ||
                type_ == 27 ||
                type_ == TYPE_ITEM_CHARA_SELECT ||
                type_ == 30 || type_ == 31)
            {
                for (int i = 0; i < list2_.Length; ++i)
                {
                    if (list2_[i] > 0)
                    {
                        // Newフラグを消す
                        apdat_.characters_[i].new_ = false;
                    }
                }
            }
            // This block does not depend on type_ and runs whenever the array exists. The outer
            // index is the character and the inner index is the job slot. Each true entry clears
            // jobNew_ at that position.
            if (jobNewErase_ != null)
            {
                for (int i = 0; i < jobNewErase_.Length; ++i)
                {
                    for (int j = 0; j < jobNewErase_[i].Length; ++j)
                    {
                        if (jobNewErase_[i][j])
                        {
                            // Newフラグを消す
                            apdat_.characters_[i].jobNew_[j] = false;
                        }
                    }
                }
            }
            // Research reads list2_, not newFlag_, and checks for positive entries to clear
            // itemData_ flags.
            if (type_ == TYPE_RESEARCH)
            {
                for (int i = 0; i < list2_.Length; ++i)
                {
                    if (list2_[i] > 0)
                    {
                        // Newフラグを消す
                        apdat_.itemData_[i].new_ = false;
                    }
                }
            }
            // From here on, most types map newFlag_ onto their own table by index. For example,
            // newFlag_ = {false, true} clears only areaData_[1].new_. Each table must be at least
            // as long as newFlag_.
            if (type_ == TYPE_PRODUCE_AREA)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.areaData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_THEME_SELECT)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.themeData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_KEYWORD_SELECT)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.keywordData_[i].new_ = false;
                    }
                }
            }
            // Advert lists use spotData_, the same table as the town spot and attraction lists
            // further down.
            if (type_ == TYPE_ADVERT_LIST)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.spotData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_SERIAL_LIST)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.serialData_[i].new_ = false;
                    }
                }
            }
            // Type 25 clears flags in trainingData_.
            if (type_ == 25)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.trainingData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_RECRUIT_SELECT)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.recruitData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_PUBLICITY_SELECT)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.publicityData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_BANK)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.bankData_[i].new_ = false;
                    }
                }
            }
            // Shop and use-item selection both clear itemData_, the same table that research
            // updates from list2_.
            if (type_ == TYPE_SHOP || type_ == TYPE_USE_ITEM_SELECT)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.itemData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_PROJECT_LIST)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.projectData_[i].new_ = false;
                    }
                }
            }
            // Exchange, merger and city info all share cityData_.
            if (type_ == TYPE_EXCHANGE_SELECT ||
                type_ == TYPE_MERGER_SELECT ||
                type_ == TYPE_CITY_INFO)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.cityData_[i].new_ = false;
                    }
                }
            }
            if (type_ == TYPE_AWARD_INFO)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.awardData_[i].new_ = false;
                    }
                }
            }
            // Explore area ignores newFlag_ and visits every area. Inside each area, an
            // exploreNew_ entry is cleared where exploreNewErase_ is true at the same index, so
            // exploreNewErase_ must be at least as long as exploreNew_.
            if (type_ == TYPE_EXPLORE_AREA)
            {
                for (int i = 0; i < apdat_.areaData_.Length; ++i)
                {
                    for (int j = 0; j < apdat_.areaData_[i].exploreNew_.Length; ++j)
                    {
                        if (apdat_.areaData_[i].exploreNewErase_[j])
                        {
                            apdat_.areaData_[i].exploreNew_[j] = false;
                        }
                    }
                }
            }
            // Town spot and attraction lists clear spotData_ flags, the same as the advert list.
            if (type_ == TYPE_TOWNSPOT_LIST || type_ == TYPE_ATTRACT_LIST)
            {
                for (int i = 0; i < newFlag_.Length; ++i)
                {
                    if (newFlag_[i])
                    {
                        // Newフラグを消す
                        apdat_.spotData_[i].new_ = false;
                    }
                }
            }
            // The deferred event runs after all cleanup and flag clearing, so its script sees the
            // updated data.
            if (delayEvent_ != null)
            {
                // The talk character and option slots are set before the script starts, so they hold the event's
                // character and -1 when it runs.
                apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = delayEvent_.chara_;
                apdat_.save_.ints[AppData.SAVEI_TALK_OPTION] = -1;
                // The event's stored script, arguments and line are passed straight to
                // ExecuteScript.
                apdat_.ExecuteScript(delayEvent_.script_, true,
                    delayEvent_.args_, delayEvent_.argi_, delayEvent_.line_);
            }
            // Finish always reports success.
            return true;
        }
        // 再開
        public override bool Resume()
        {
            // Resume has no work of its own, ignores the base result and always returns true.
            base.Resume();
            return true;
        }
    }
}
