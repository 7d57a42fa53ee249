/*
 * Expands a calendar template into HTML. The Month block is repeated for the months picked by the
 * calendar's months property, each month's Week block once per Sunday-to-Saturday run of days, and
 * each week's Day block once per date. Day cells are filled from database rows when the day holds
 * database-bound fields. Parse drives the chain ParseMonth, ParseWeek and ParseDay, with
 * ParseWeekDays building the day-name header and ParseNavigator handling a CalendarNavigator
 * child. Each level of the month chain gets an unchanged template slice plus that slice's absolute
 * start position, so a child component's startIdx and endIdx, which share the calendar's
 * coordinate space, become local offsets by subtraction. Edits are gathered as ReplaceInfo items
 * and applied by Helpers.ReplaceItemsInStr; styles are loaded once per Parse, and one database
 * connection is opened on first need.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CCPROJECTLib;
using CCDB;


namespace HTMLReplacerNamespace
{
    class CalendarParser
    {

        /// <summary>
        /// Supplies the calendar's properties, its child components (indexed from 1) and the
        /// startIdx that anchors every offset computed in this class.
        /// </summary>
        private CCComponent _calendarComponent;
        /// <summary>
        /// Must be the template text that begins at the calendar's startIdx. Child offsets into it
        /// are component.startIdx minus that startIdx, so any other starting point shifts every
        /// replacement.
        /// </summary>
        public string ContentStr;
        /// <summary>
        /// Opened lazily by LoadEvents and kept for later days of the same instance while its State
        /// stays 1.
        /// </summary>
        private IConnection _connection;

        /// <summary>
        /// Style name to style value, filled by LoadCalendarStyles. It is read through GetStyle for
        /// the {Style} placeholders of days, day names and filler cells.
        /// </summary>
        private Dictionary<string, string> _calendarStyles = new Dictionary<string, string>();

        public CCComponent CalendarComponent
        {
            set { _calendarComponent = value; }
            get { return _calendarComponent; }
        }

        /// <summary>
        /// Uses a fresh instance per call, so styles and the database connection are not carried
        /// from one call to the next.
        /// </summary>
        public static string Parse(CCComponent component, string contentStr)
        {
            CalendarParser calendarParser = new CalendarParser();
            calendarParser.CalendarComponent = component;
            calendarParser.ContentStr = contentStr;

            return calendarParser.Parse();
        }

        /// <summary>
        /// Returns the expanded calendar, or an empty string when the visible property hides it.
        /// CalendarComponent and ContentStr must be set before calling.
        /// </summary>
        public string Parse()
        {
            // check whether CalendarComponent must be displayed or hidden
            if (!Helpers.IsVisible(_calendarComponent.getProperty("visible")))
                return "";

            // Runs before any month is built, because every later {Style} substitution reads the
            // dictionary this fills.
            LoadCalendarStyles();
            int startIdx = _calendarComponent.startIdx;
            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();

            // The child loop runs only when the calendar has a position in the template; month
            // processing below still runs when it does not.
            if (startIdx != -1)
                for (int idx = 1; idx <= _calendarComponent.components.Count; ++idx)
                {
                    CCComponent component = (CCComponent)_calendarComponent.components[idx];
                    if (component.startIdx != -1)
                    {
                        // When Helpers.CheckControlPosition rejects the local offsets, a
                        // translated warning is recorded and the component is skipped, so the rest
                        // still renders.
                        if (!Helpers.CheckControlPosition(component.startIdx - startIdx, component.endIdx - startIdx, this.ContentStr.Length))
                        {
                            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND").GetParametrizedString(component.Type, component.Name) + "\r\n";
                            continue;
                        }

                        // The length is endIdx minus startIdx, the same in absolute and local
                        // coordinates.
                        string componentStr = this.ContentStr.Substring(component.startIdx - startIdx, component.endIdx - component.startIdx);
                        string newComponentStr = componentStr;

                        // Only a CalendarNavigator is rewritten at this level. Other children stay
                        // unchanged here; those inside the Month block are filled per month by
                        // ParseMonth.
                        switch (component.Type)
                        {
                            case "CalendarNavigator":
                                newComponentStr = ParseNavigator(component, componentStr);
                                break;
                        }

                        // Only changed components produce a replace item, which keeps the list to
                        // real edits.
                        if (componentStr != newComponentStr)
                            replaceItems.Add(new ReplaceInfo(component.startIdx - startIdx, component.endIdx - startIdx, newComponentStr));
                    }                    
                }

            // Process months
            int monthBegin = ContentStr.IndexOf("<!-- BEGIN Month -->");
            // monthEnd points just past the END Month tag, so the replaced span includes both
            // tags.
            int monthEnd = ContentStr.IndexOf("<!-- END Month -->") + "<!-- END Month -->".Length;
            int countMonthsInRow = 4;
            // A missing, non-numeric, zero or negative monthsInRow falls back to 4.
            if (!int.TryParse(_calendarComponent.getProperty("monthsInRow"), out countMonthsInRow) || countMonthsInRow <= 0)
                countMonthsInRow = 4;

            // This copy feeds the {MonthsInRow} placeholder. It is lowered when fewer months are
            // shown, so a three-month view never reports more than 3 per row.
            int countMonthsInRow_returnValue = countMonthsInRow;
            if (monthBegin != -1 && monthEnd != -1)
            {
                string monthStr = ContentStr.Substring(monthBegin, monthEnd - monthBegin);
                
                // The absolute position of the Month block, which ParseMonth needs to map
                // component positions onto monthStr.
                int localStartIndex = startIdx + monthBegin;
                string strTagValue = "";
                int monthsCount = 12;
                int firstMonth = 1;
                string propertyTagValue = _calendarComponent.getProperty("months");
                // Any other value, including "12" or no value, keeps the defaults of 12 months
                // starting with January.
                switch (propertyTagValue)
                {
                    case "Quarter":
                        monthsCount = 3;
                        countMonthsInRow_returnValue = Math.Min(3, countMonthsInRow);
                        // Picks the first month of the current quarter: in May, (5 - 1) / 3 * 3 +
                        // 1 = 4, so April to June is shown.
                        firstMonth = (DateTime.Now.Month - 1) / 3 * 3 + 1;
                        break;
                    case "1":
                        countMonthsInRow_returnValue = 1;
                        monthsCount = 1;
                        // Shows only the current month, one per row.
                        firstMonth = DateTime.Now.Month;
                        break;
                    case "3":
                        monthsCount = 3;
                        countMonthsInRow_returnValue = Math.Min(3, countMonthsInRow);
                        // The three months start with the previous month, so March shows February
                        // to April. The range is clamped to the year: January shows January to
                        // March, December October to December.
                        firstMonth = Math.Min(Math.Max(DateTime.Now.Month - 1, 1), 10);
                        break;
                }

                // With 12 months and 4 per row, breaks follow months 4 and 8 but not 12. In a
                // quarter view from April with monthsInRow 2, the only break follows May.
                for (int monthId = firstMonth; monthId < (monthsCount + firstMonth); ++monthId)
                {
                    // Each month re-renders the same Month template, always in the current year,
                    // and the outputs are concatenated in order.
                    strTagValue += ParseMonth(monthId, monthStr, localStartIndex, DateTime.Now.Year);
                    // not for last month
                    if (((monthId - firstMonth + 1) % countMonthsInRow == 0) && !(monthId == monthsCount + firstMonth - 1))
                    {
                        // The row break comes after every countMonthsInRow-th month shown,
                        // counted from firstMonth, so each row but the last is full.
                        strTagValue += "</tr><tr  valign=\"top\">";
                    }
                }
                // The whole Month block, tags included, is swapped for the generated months.
                if (strTagValue != "")
                    replaceItems.Add(new ReplaceInfo(monthBegin, monthEnd, strTagValue));
            }

            // Replace items hold offsets into ContentStr, so they must be applied to ContentStr
            // before the placeholders are substituted.
            return Helpers.ReplaceItemsInStr(ContentStr, replaceItems).Replace("{CalendarName}", _calendarComponent.Name).Replace("{MonthsInRow}", countMonthsInRow_returnValue.ToString());
        }

        /// <summary>
        /// Reads the CalendarStyles collection into the style dictionary.
        /// </summary>
        private void LoadCalendarStyles()
        {
            // The collection is indexed from 1 up to Count.
            CCCollection calendarStyles = _calendarComponent.get_Collection("CalendarStyles");
            for (int idx = 1; idx <= calendarStyles.Count; idx++)
            {
                CCBase calendarStyle = (CCBase)calendarStyles[idx];
                string key = calendarStyle.getProperty("name");
                // When a name appears more than once, the first entry wins and later ones are
                // ignored.
                if (!_calendarStyles.ContainsKey(key))
                {
                    string value = calendarStyle.getProperty("value");
                    // A missing value is stored as an empty string, so lookups never yield null.
                    if (value == null)
                        value = "";

                    _calendarStyles.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for an unknown style name, which leaves {Style} empty in the
        /// output.
        /// </summary>
        private string GetStyle(string styleName)
        {
            if (_calendarStyles.ContainsKey(styleName))
                return _calendarStyles[styleName];

            return "";
        }

        /// <summary>
        /// Renders one month from the Month template. startIndex is the absolute position of
        /// monthStr, and the result has all week, day and day-name blocks expanded.
        /// </summary>
        private string ParseMonth(int monthId, string monthStr, int startIndex, int year)
        {
            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();
            // The absolute end of the month slice; only components lying wholly inside
            // [startIndex, this] belong to this month.
            int localMonthEndIdx = startIndex + monthStr.Length;

            int weekBegin = monthStr.IndexOf("<!-- BEGIN Week -->");
            // weekEnd points past the END Week tag, so the span covers the whole Week block.
            int weekEnd = monthStr.IndexOf("<!-- END Week -->")+"<!-- END Week -->".Length;

            // This absolute position and the one below mark the region that ParseWeekDays,
            // ParseWeek and ParseDay fill.
            int localWeekdaysBlockBeginIdx = monthStr.IndexOf("<!-- BEGIN WeekDays -->") + startIndex;
            // The region ends at the start of the END WeekSeparator tag, or at the start of the
            // END Week tag when there is no separator.
            int localWeekSeparatorBlockEndIdx = monthStr.IndexOf("<!-- END WeekSeparator -->");
            if (localWeekSeparatorBlockEndIdx == -1)
                localWeekSeparatorBlockEndIdx = monthStr.IndexOf("<!-- END Week -->");
            localWeekSeparatorBlockEndIdx += startIndex;

            for (int idx = 1; idx <= _calendarComponent.components.Count; ++idx)
            {
                CCComponent component = (CCComponent)_calendarComponent.components[idx];
                // Only components ending at or before the WeekDays begin tag, or starting at or
                // after the region's end, are handled here. Without a WeekDays block that begin
                // position is startIndex - 1, so only components after the region qualify.
                if (component.startIdx != -1 && component.startIdx >= startIndex && component.endIdx <= localMonthEndIdx)
                {
                    //перевіряємо чи компонент не є компонентом, який входить до блоку <!-- BEGIN WeekDays -->...<!-- END WeekSeparator -->
                    //компоненти з такого блоку на місяць вже оброблені в цьому методі
                    if (localWeekdaysBlockBeginIdx >= component.startIdx && localWeekdaysBlockBeginIdx >= component.endIdx
                        ||localWeekSeparatorBlockEndIdx <= component.startIdx && localWeekSeparatorBlockEndIdx <= component.endIdx)
                    {                    
                        if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, monthStr.Length))
                        {
                            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                            continue;
                        }

                        // Local offsets relative to monthStr, because the same month template is
                        // reused for every month.
                        string componentStr = monthStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                        string newComponentStr = componentStr;

                        if (component.getProperty("fieldSourceType") == "CalendarSpecialValue")
                        {
                            if (component.getProperty("fieldSource") == "CurrentProcessingDate")
                            {
                                // At month level the processing date is the first of the month, so
                                // a month title can be formatted from it.
                                DateTime date = new DateTime(year, monthId, 1);
                                string formatedDate = Helpers.FormatCurrentDate(date, component.getProperty("format"), 1);
                                newComponentStr = componentStr.Replace("{" + component.Name + "}", formatedDate);
                            }
                        }

                        if (componentStr != newComponentStr)
                            replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newComponentStr));
                    }

                }
            }
            //якщо немає тегів для тижня в шаблоні, то перевіряємо теги в самий місяць і заносимо їх до реплейс айтемів
            if (weekBegin == -1 || weekEnd == -1)
            {              
                // Without a Week block only the month-level fields are filled and the template is
                // returned as is.
                return Helpers.ReplaceItemsInStr(monthStr, replaceItems); ;
            }

            string weekStr = monthStr.Substring(weekBegin, weekEnd - weekBegin);
            // The absolute start of the Week block, which ParseWeek uses to match its components.
            int localWeekStartIndex = startIndex + weekBegin;

            string strTagValue = "";
            // Used both to stop the week loop and to tell which week is the last.
            int daysInMonth = DateTime.DaysInMonth(year, monthId);
            DateTime tempTime;
            int weeksCount;
            int tempDayCount = 1;

            //шукаємо роздільник для тижнів
            int weekSeparatorBegin = monthStr.IndexOf("<!-- BEGIN WeekSeparator -->");
            // weekSeparatorEnd points past the END WeekSeparator tag.
            int weekSeparatorEnd = monthStr.IndexOf("<!-- END WeekSeparator -->") + "<!-- END WeekSeparator -->".Length;
            string weekSeparatorStr = "";
            if (weekSeparatorBegin != -1)
            {
                // The separator's inner markup, tags stripped, is kept in place and also reused
                // between generated weeks.
                weekSeparatorStr = monthStr.Substring(weekSeparatorBegin, weekSeparatorEnd - weekSeparatorBegin);
                weekSeparatorStr = weekSeparatorStr.Replace("<!-- BEGIN WeekSeparator -->", "");
                weekSeparatorStr = weekSeparatorStr.Replace("<!-- END WeekSeparator -->", "");

                replaceItems.Add(new ReplaceInfo(weekSeparatorBegin, weekSeparatorEnd, weekSeparatorStr));
            }



            // Weeks run Sunday to Saturday. In a 30-day month starting on a Wednesday (3), the
            // first week has 7 - 3 = 4 days, and the next weeks start on days 5, 12, 19 and 26.
            while (tempDayCount <= daysInMonth)
            {
                // A Sunday start gives a full 7-day week; any other start gives 7 minus its
                // DayOfWeek value, ending the run on Saturday.
                weeksCount = 7;

                tempTime = new DateTime(year, monthId, tempDayCount);
                if (tempTime.DayOfWeek != DayOfWeek.Sunday)
                {
                    int dayOfWeekId = (int)tempTime.DayOfWeek;
                    weeksCount = 7 - dayOfWeekId;
                }
                // No separator follows the last week. In the example above, 26 + 7 = 33 exceeds
                // 30, so week 26 gets none.
                strTagValue += ParseWeek(monthId, weekStr, localWeekStartIndex, tempDayCount, year) + 
                    (tempDayCount + weeksCount > daysInMonth ? "" : weekSeparatorStr);

                tempDayCount += weeksCount;             
            }
            

            // The generated weeks replace the single Week block, tags included.
            if (strTagValue != "")
                replaceItems.Add(new ReplaceInfo(weekBegin, weekEnd, strTagValue));

            //парсимо блок із назвами днів
            int weekDaysBlockBegin = monthStr.IndexOf("<!-- BEGIN WeekDays -->");
            // weekDaysBlockEnd points past the END WeekDays tag.
            int weekDaysBlockEnd = monthStr.IndexOf("<!-- END WeekDays -->") + "<!-- END WeekDays -->".Length;
            string weekDaysReplaceStr = "";
            if (weekDaysBlockBegin != -1)
            {
                string weekDaysBlockStr = monthStr.Substring(weekDaysBlockBegin, weekDaysBlockEnd - weekDaysBlockBegin);

                for (int tempWeekDayID = 0; tempWeekDayID < 7; tempWeekDayID++)
                {                   
                    // Seven consecutive fixed reference dates give each weekday once, in the same
                    // Sunday-first order as the week rows; the month and year shown do not matter.
                    DateTime tempDateForDayOfWeek = new DateTime(2009, 2, 1 + tempWeekDayID);

                    // "ddd" yields the current culture's abbreviated day name.
                    string weekDayStr = tempDateForDayOfWeek.ToString("ddd");
                    // The header is rebuilt for every month from the same WeekDays template.
                    weekDaysReplaceStr += ParseWeekDays(monthId, weekDaysBlockStr, weekDaysBlockBegin + startIndex, weekDayStr,(int)tempDateForDayOfWeek.DayOfWeek);
                }
            }
            // The seven rendered day names replace the whole WeekDays block.
            if (weekDaysBlockBegin != -1)
                replaceItems.Add(new ReplaceInfo(weekDaysBlockBegin, weekDaysBlockEnd, weekDaysReplaceStr));

            // Applies month-level fields, the separator, the weeks and the header, all as offsets
            // into monthStr.
            return Helpers.ReplaceItemsInStr(monthStr, replaceItems); ;
        }

        /// <summary>
        /// Renders one day-name cell. weeksStr is the WeekDays block, startIndex its absolute
        /// position, and dayOfWeekId a DayOfWeek value choosing the style.
        /// </summary>
        private string ParseWeekDays(int monthId, string weeksStr, int startIndex, string dayOfWeek, int dayOfWeekId)
        {
            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();

            // The absolute end of the WeekDays block; components wholly inside it are filled with
            // the day name.
            int localWeekEndIdx = startIndex + weeksStr.Length;
            for (int idx = 1; idx <= _calendarComponent.components.Count; ++idx)
            {
                CCComponent component = (CCComponent)_calendarComponent.components[idx];
                if (component.startIdx != -1 && component.startIdx >= startIndex && component.endIdx <= localWeekEndIdx)
                {
                    // When Helpers.CheckControlPosition rejects the offsets, a translated warning
                    // is recorded and the component is skipped.
                    if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, weeksStr.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                        continue;
                    }

                    string componentStr = weeksStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                    string newComponentStr = componentStr; ;

                    if (component.getProperty("fieldSourceType") == "CalendarSpecialValue")
                    {
                        if (component.getProperty("fieldSource") == "CurrentProcessingDate")
                        {
                            // In the header, a CurrentProcessingDate field shows the abbreviated
                            // day name instead of a date.
                            newComponentStr = componentStr.Replace("{" + component.Name + "}", dayOfWeek);
                        }
                    }

                    if (componentStr != newComponentStr)
                        replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newComponentStr));
                }
            }

            string dayStyle;
            // Saturday and Sunday use WeekendName; the other five days use WeekdayName.
            switch (dayOfWeekId)
            {
                case (int)DayOfWeek.Saturday:
                case (int)DayOfWeek.Sunday:
                    dayStyle = GetStyle("WeekendName");
                    break;
                default:
                    dayStyle = GetStyle("WeekdayName");
                    break;
            }

            // Strips the WeekDays tags from each copy so the seven concatenated cells carry no
            // block markers.
            return Helpers.ReplaceItemsInStr(weeksStr, replaceItems).Replace("<!-- BEGIN WeekDays -->", "").Replace("<!-- END WeekDays -->", "").Replace("{Style}", dayStyle); 
        }

        /// <summary>
        /// Renders one week row starting at startDayId, which is day 1 of the month or a Sunday.
        /// startIndex is the absolute position of weekStr.
        /// </summary>
        private string ParseWeek(int monthId, string weekStr, int startIndex, int startDayId, int year)
        {
            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();

            // Absolute positions of the Week block's end and of the Day block's bounds, used to
            // sort components between this method and ParseDay.
            int localWeekEndIdx = startIndex + weekStr.Length;
            int dayBegin = weekStr.IndexOf("<!-- BEGIN Day -->");
            int dayEnd = weekStr.IndexOf("<!-- END Day -->") + "<!-- END Day -->".Length;

            int localDayBeginIdx = dayBegin + startIndex;
            int localDayEndIdx = dayEnd + startIndex;

            // The first date of this week, used for week-level date fields and to count leading
            // filler cells.
            DateTime tempTime = new DateTime(year, monthId, startDayId);

            //біжимо по компонентам й якщо  компонент розташований у блоці <!-- BEGIN Day -->...<!-- END Day -->,
            //то заповнюємо його дані, інакше означає що він знаходиться у блоці <!-- BEGIN Week -->...<!-- END Week -->,
            //в такому випадку на цьому рівні нічого робити не будемо, просто передамо лист компонентів до методу,
            //який заповнює блок <!-- Day -->
            for (int idx = 1; idx <= _calendarComponent.components.Count; ++idx)
            {
                CCComponent component = (CCComponent)_calendarComponent.components[idx];
                // Only components wholly inside the Week block are considered.
                if (component.startIdx != -1 && component.startIdx >= startIndex && component.endIdx <= localWeekEndIdx)
                {
                    // Handles only components ending at or before the Day begin tag or starting at
                    // or after the Day block's end; those inside the Day block are filled per date
                    // by ParseDay.
                    if (localDayBeginIdx >= component.startIdx && localDayBeginIdx >= component.endIdx 
                        || localDayEndIdx <= component.startIdx && localDayEndIdx <= component.endIdx)
                    {
                        // When Helpers.CheckControlPosition rejects the offsets, a translated
                        // warning is recorded and the component is skipped.
                        if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, weekStr.Length))
                        {
                            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                            continue;
                        }

                        string componentStr = weekStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                        string newComponentStr = componentStr;

                        if (component.getProperty("fieldSourceType") == "CalendarSpecialValue")
                        {
                            if (component.getProperty("fieldSource") == "CurrentProcessingDate")
                            {
                                // A week-level date field shows the week's first date, such as day
                                // 5 for the second week in the Wednesday example.
                                string formatedDate = Helpers.FormatCurrentDate(tempTime, component.getProperty("format"), 1);
                                newComponentStr = componentStr.Replace("{" + component.Name + "}", formatedDate);

                            }
                        }

                        if (componentStr != newComponentStr)
                            replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newComponentStr));
                    }
                    

                }
            }

            // Without a Day block, only the week-level fields are filled.
            if (dayBegin == -1 || dayEnd == -1)
            {
                //якщо нема теґів DAY заповнюємо та повертаємо блок WEEK
                return Helpers.ReplaceItemsInStr(weekStr,replaceItems);
            }
            string dayStr = weekStr.Substring(dayBegin, dayEnd - dayBegin);
            // The absolute start of the Day block, passed on so ParseDay can match its components.
            int localDayStartIndex = startIndex + dayBegin;

            string strTagValue = "";

            // Sunday is 0 and Saturday is 6. This value is the number of filler cells before day
            // 1, and it is 0 for every later week, which starts on a Sunday.
            int dayOfWeekId = (int)tempTime.DayOfWeek;
            // An EmptyDay block is removed from the week template. Its inner markup, with the
            // tags stripped, is reused as the filler cell for days outside the month; without the
            // block those days get no cell.
            int emptyDayBegin = weekStr.IndexOf("<!-- BEGIN EmptyDay -->");
            // emptyDayEnd points past the END EmptyDay tag.
            int emptyDayEnd = weekStr.IndexOf("<!-- END EmptyDay -->") + "<!-- END EmptyDay -->".Length;
         
            //Відмічаємо на видалення пустий день
            if (emptyDayBegin != -1)
                replaceItems.Add(new ReplaceInfo(emptyDayBegin, emptyDayEnd, ""));
            //пустий день у першому тижні 
            string emptyDayStr = emptyDayBegin == -1 ? "" : weekStr.Substring(emptyDayBegin, emptyDayEnd - emptyDayBegin);
            // Tags are stripped so each filler copy is bare markup.
            emptyDayStr = emptyDayStr.Replace("<!-- BEGIN EmptyDay -->", "");
            emptyDayStr = emptyDayStr.Replace("<!-- END EmptyDay -->", "");

            // If the month starts on a Wednesday (3), cells 0, 1 and 2 are filled: Sunday gets
            // OtherMonthWeekend, and Monday and Tuesday get OtherMonthDay.
            if (dayOfWeekId != (int)DayOfWeek.Sunday)
                for (int dayIt = 0; dayIt < dayOfWeekId; dayIt++)
                {
                    string dayStyle;
                    // Cell 6 is never reached here because dayIt stays below dayOfWeekId, which is
                    // at most 6.
                    switch (dayIt)
                    {
                        case (int)DayOfWeek.Saturday:
                        case (int)DayOfWeek.Sunday:
                            dayStyle = GetStyle("OtherMonthWeekend");
                            break;
                        default:
                            dayStyle = GetStyle("OtherMonthDay");
                            break;
                    }
                    strTagValue += emptyDayStr.Replace("{Style}", dayStyle);
                }

            //Для пустих днів
            int daysInMonth = DateTime.DaysInMonth(year, monthId);
            // Set when the week runs past the month's last day, so trailing filler cells are
            // added.
            bool monthEOFReached = false;

            // Renders up to 7 - dayOfWeekId days, which stops the row at Saturday.
            for (int tempdayOfWeekId = 0; tempdayOfWeekId < (7 - dayOfWeekId); tempdayOfWeekId++)
            {
                // In a 30-day month, the week starting on day 26 renders days 26 to 30, then stops
                // when 26 + 5 = 31 exceeds 30.
                if ((tempdayOfWeekId + startDayId) > daysInMonth)
                {
                    monthEOFReached = true;
                    break;
                }
                strTagValue += ParseDay(monthId, dayStr, localDayStartIndex, tempdayOfWeekId + startDayId, year);
            }

            if (monthEOFReached)
            {
                //зміщуємо до останьої дати місяця, щоб підрахувати які дні тижня будуть порожніми
                tempTime = new DateTime(year, monthId, daysInMonth);
                dayOfWeekId = (int)tempTime.DayOfWeek;
                // If the last day is a Thursday (4), fillers are added for Friday (OtherMonthDay)
                // and Saturday (OtherMonthWeekend). A month ending on Saturday never sets the flag
                // and needs none.
                for (int tempdayOfWeekId = dayOfWeekId + 1; tempdayOfWeekId < 7; tempdayOfWeekId++)
                {
                    string dayStyle;
                    switch (tempdayOfWeekId)
                    {
                        case (int)DayOfWeek.Saturday:
                        case (int)DayOfWeek.Sunday:
                            dayStyle = GetStyle("OtherMonthWeekend");
                            break;
                        default:
                            dayStyle = GetStyle("OtherMonthDay");
                            break;
                    }
                    strTagValue += emptyDayStr.Replace("{Style}", dayStyle);
                }
            }
            // Leading fillers, days and trailing fillers replace the single Day block in order.
            if (strTagValue != "")
                replaceItems.Add(new ReplaceInfo(dayBegin, dayEnd, strTagValue));

            // Removes the Week begin and end markers built by Helpers.BeginComponentStr and
            // Helpers.EndComponentStr, so repeated weeks carry no block markers.
            return Helpers.ReplaceItemsInStr(weekStr, replaceItems).Replace(Helpers.BeginComponentStr("Week"), "").Replace(Helpers.EndComponentStr("Week"), ""); ;
        }

        /// <summary>
        /// Renders one date from the Day template. startIndex is the absolute position of dayStr,
        /// and dayId is the day of the month.
        /// </summary>
        private string ParseDay(int monthId, string dayStr, int startIndex, int dayId, int year)
        {
            // The absolute end of the Day block; only components wholly inside it belong to the
            // day.
            int localDayEndIdx = startIndex + dayStr.Length;

            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();
            DateTime tempTime = new DateTime(year, monthId, dayId);

            // DBColumn components are not replaced directly. They are collected and filled once
            // per event row.
            List<CCComponent> eventComponents = new List<CCComponent>();
            
            //шукаємо і додаємо в список заміни для компонентів днів
            for (int idx = 1; idx <= _calendarComponent.components.Count; ++idx)
            {
                CCComponent component = (CCComponent)_calendarComponent.components[idx];
                if (component.startIdx != -1 && component.startIdx >= startIndex && component.endIdx <= localDayEndIdx)
                {
                    // When Helpers.CheckControlPosition rejects the offsets, a translated warning
                    // is recorded and the component is skipped.
                    if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, dayStr.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                        continue;
                    }

                    string componentStr = dayStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                    string newComponentStr = componentStr;

                    string sourceType = component.getProperty("fieldSourceType");
                    switch (sourceType)
                    {
                        case "CalendarSpecialValue":
                            {
                                if (component.getProperty("fieldSource") == "CurrentProcessingDate")
                                {
                                    // A day-level date field shows this exact date in the
                                    // component's format.
                                    string formatedDate = Helpers.FormatCurrentDate(tempTime, component.getProperty("format"), 1);
                                    newComponentStr = componentStr.Replace("{" + component.Name + "}", formatedDate);
                                }
                                break;
                            }
                        case "DBColumn":
                            {
                                // The component's fieldSource names the database column whose
                                // value fills its placeholder.
                                eventComponents.Add(component);
                                break;
                            }
                    }

                    if (componentStr != newComponentStr)
                        replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newComponentStr));
                }
            }


            int eventRowBegin = dayStr.IndexOf("<!-- BEGIN EventRow -->");
            // eventRowEnd points past the END EventRow tag.
            int eventRowEnd = dayStr.IndexOf("<!-- END EventRow -->") + "<!-- END EventRow -->".Length;

            if (eventRowBegin != -1)
            {
                // The EventRow block is dropped when no DBColumn component was found in the day.
                if (eventComponents.Count == 0)
                {
                    //якщо не знайшли компонентів із БД, що входили в ЕвентРов видаляємо сам ЕвентРов
                    replaceItems.Add(new ReplaceInfo(eventRowBegin, eventRowEnd, ""));
                }
                else
                {
                    // The date is passed as day_month_year with zero padding, for example "07_03_"
                    // followed by the four-digit year for the 7th of March.
                    List<Dictionary<string, string>> events = LoadEvents(tempTime.ToString("dd_MM_yyyy"), eventComponents);
                    // A null result, when no connection could be opened or none is configured, and
                    // an empty result both remove the EventRow block.
                    if (events != null && events.Count > 0)
                    {
                        string eventRowStr = dayStr.Substring(eventRowBegin, eventRowEnd - eventRowBegin);
                        string strValue = "";
                        // One copy of the EventRow markup is emitted per record, in the order the
                        // records were read.
                        foreach (Dictionary<string, string> eventRec in events)
                        {
                            string tempStr = eventRowStr;
                            foreach (CCComponent comp in eventComponents)
                            {
                                string dbFieldName = comp.getProperty("fieldSource");
                                String tempValue = "";
                                // A column missing from the record, or a null value, leaves the
                                // placeholder empty; only non-empty values go through
                                // Helpers.FormatValue with the component's format and dataType.
                                if (eventRec.ContainsKey(dbFieldName))
                                {
                                    tempValue = eventRec[dbFieldName] == null ? "" : eventRec[dbFieldName];
                                    if (tempValue != "")
                                        tempValue = Helpers.FormatValue(tempValue, comp.getProperty("format"), comp.getProperty("dataType"));
                                }
                                // Placeholders have the form {Name}, built from each component's
                                // Name.
                                tempStr = tempStr.Replace("{" + comp.Name + "}", tempValue);
                            }
                            strValue += tempStr;
                        }

                        // All event rows together replace the original EventRow block.
                        replaceItems.Add(new ReplaceInfo(eventRowBegin, eventRowEnd, strValue));
                    }
                    else
                        replaceItems.Add(new ReplaceInfo(eventRowBegin, eventRowEnd, ""));


                }
            }


            bool isWeekend = (tempTime.DayOfWeek == DayOfWeek.Sunday || tempTime.DayOfWeek == DayOfWeek.Saturday);
            // Saturday and Sunday use Weekend; other days use Day.
            string dayStyle = isWeekend? GetStyle("Weekend"): GetStyle("Day");

            // Only today's date, matched on day, month and year, switches to Today or
            // WeekendToday.
            if (dayId == DateTime.Today.Day)
                if (year == DateTime.Today.Year)
                    if (monthId == DateTime.Today.Month)
                      dayStyle = isWeekend? GetStyle("WeekendToday"): GetStyle("Today");
                      

            // Strips the Day tags so concatenated days carry no block markers, then applies the
            // chosen style.
            return Helpers.ReplaceItemsInStr(dayStr, replaceItems).Replace("<!-- BEGIN Day -->", "").Replace("<!-- END Day -->", "").Replace("{Style}", dayStyle);
        }


        /// <summary>
        /// Renders the navigator: a year list around the current year, and a month or quarter list,
        /// or with months set to "12" it removes the Prev, Months and Next blocks.
        /// </summary>
        private string ParseNavigator(CCComponent navigator, string navigatorStr)
        {
            int startIdx = navigator.startIdx;
            List<ReplaceInfo> replaceItems = new List<ReplaceInfo>();

            //получаем год
            DateTime curDate = DateTime.Now;
            int curYear = curDate.Year;
            //получаем дипазон годов недо и после текущего
            int years = 10;
            string yearsStr = navigator.getProperty("yearsRange");
            // A yearsRange that does not parse falls back to 10. A zero or negative value gives no
            // extra years.
            if (!Int32.TryParse(yearsStr, out years))
                years = 10;
                        
            string yearsStrTagValue = "";

            int regularYearBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Regular_Year"));
            // regularYearEnd points past the Regular_Year end marker.
            int regularYearEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Regular_Year")) + Helpers.EndComponentStr("Regular_Year").Length;

            string tempStrValue = "";
            if (regularYearBegin != -1)
            {
                // The Regular_Year inner markup, markers stripped, is the template for every year
                // other than the current one.
                string replaceStr = navigatorStr.Substring(regularYearBegin, regularYearEnd - regularYearBegin);
                replaceStr = replaceStr.Replace(Helpers.BeginComponentStr("Regular_Year"), "");
                replaceStr = replaceStr.Replace(Helpers.EndComponentStr("Regular_Year"), "");
      
                
                // With years = 2 and the current year Y, earlier entries are Y-2 and Y-1, and
                // later ones Y+1 and Y+2.
                for (int yearValue = years; yearValue > 0; --yearValue)
                {        
                        tempStrValue += replaceStr.Replace("{Year}", (curYear - yearValue).ToString());
                }

                ///////////////////////////////////////////////////////////////////////////
                // FOR NEXT Years
                ///////////////////////////////////////////////////////////////////////////

                for (int yearValue = 1; yearValue <= years; ++yearValue)
                {
                        // Later years are kept apart so they can be placed after the current year.
                        yearsStrTagValue += replaceStr.Replace("{Year}", (curYear + yearValue).ToString());
                }
            }

            //////////////////////////////////////////////////////////////////
            // CURRENT Year
            //////////////////////////////////////////////////////////////////

            int curYearBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Current_Year"));
            // curYearEnd points past the Current_Year end marker.
            int curYearEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Current_Year")) + Helpers.EndComponentStr("Current_Year").Length;

            string yearStrValue = "";
            if (curYearBegin != -1)
            {
                yearStrValue = navigatorStr.Substring(curYearBegin, curYearEnd - curYearBegin);
                yearStrValue = yearStrValue.Replace(Helpers.BeginComponentStr("Current_Year"), "");
                yearStrValue = yearStrValue.Replace(Helpers.EndComponentStr("Current_Year"), "");

                // The current year goes between the earlier and later years.
                tempStrValue += yearStrValue.Replace("{Year}", curYear.ToString());
            }

            // The final order is earlier years, current year, later years.
            tempStrValue += yearsStrTagValue;

            // The span from the start of Regular_Year to the end of Current_Year is replaced as
            // one, so this expects Regular_Year first, and any markup between the two blocks is
            // dropped.
            if (regularYearBegin != -1 && curYearEnd != -1)
                replaceItems.Add(new ReplaceInfo(regularYearBegin, curYearEnd, tempStrValue));

            ///////////////////////////////////////////////////////////////////////////
            // MONTHS
            ///////////////////////////////////////////////////////////////////////////

            string monthsProp = _calendarComponent.getProperty("months");
            // A missing months property also takes this branch.
            if (monthsProp != "12")
            {
                tempStrValue = "";
                int regularMonthBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Regular_Month"));
                string monthStrValue = "";
                if (regularMonthBegin != -1)
                {
                    // Regular_Month inner markup, markers stripped, is used for every month or
                    // quarter but the current one.
                    int regularMonthEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Regular_Month")) + Helpers.EndComponentStr("Regular_Month").Length;
                    monthStrValue = navigatorStr.Substring(regularMonthBegin, regularMonthEnd - regularMonthBegin);

                    monthStrValue = monthStrValue.Replace(Helpers.EndComponentStr("Regular_Month"), "");
                    monthStrValue = monthStrValue.Replace(Helpers.BeginComponentStr("Regular_Month"), "");
                }

                // Current_Month inner markup, markers stripped, marks the current month or
                // quarter.
                int curMonthBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Current_Month"));
                int curMonthEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Current_Month")) + Helpers.EndComponentStr("Current_Month").Length;

                string curMonthStrValue = "";
                if (curMonthBegin != -1)
                {
                    curMonthStrValue = navigatorStr.Substring(curMonthBegin, curMonthEnd - curMonthBegin);

                    curMonthStrValue = curMonthStrValue.Replace(Helpers.EndComponentStr("Current_Month"), "");
                    curMonthStrValue = curMonthStrValue.Replace(Helpers.BeginComponentStr("Current_Month"), "");
                }

                int curMonth = 1;
                switch (monthsProp)
                {
                    case "Quarter":
                        {
                            int tempMonthId = DateTime.Now.Month;
                            // The current quarter number: in August, (8 - 1) / 3 + 1 = 3.
                            curMonth = (tempMonthId - 1) / 3 + 1;

                            // Both placeholders get the quarter number 1 to 4, as there is no
                            // quarter name.
                            for (int monthValue = 1; monthValue <= 4; monthValue++)
                            {
                                if (monthValue == curMonth)
                                    tempStrValue += curMonthStrValue.Replace("{MonthFullName}", monthValue.ToString()).Replace("{Month}", monthValue.ToString());
                                else
                                    tempStrValue += monthStrValue.Replace("{MonthFullName}", monthValue.ToString()).Replace("{Month}", monthValue.ToString());
                            }

                            break;
                        }
                    // заповнення для КАРЕНТ МОНТ і ЛАСТ 3 МОНС
                    case "1":
                    case "3":
                        {
                            curMonth = DateTime.Now.Month;
                            // Lists all twelve months; {MonthFullName} gets the current culture's
                            // full month name, taken from a fixed-year date.
                            for (int monthValue = 1; monthValue <= 12; monthValue++)
                            {
                                DateTime tempime = new DateTime(2009, monthValue, 1);
                                if (monthValue == curMonth)
                                    tempStrValue += curMonthStrValue.Replace("{MonthFullName}", tempime.ToString("MMMM")).Replace("{Month}", monthValue.ToString());
                                else
                                    tempStrValue += monthStrValue.Replace("{MonthFullName}", tempime.ToString("MMMM")).Replace("{Month}", monthValue.ToString());
                            }
                            break;
                        }
                    // For any other value the list stays empty, so the month span is removed.
                    default:
                        break;
                }

                // As with years, the span from the start of Regular_Month to the end of
                // Current_Month is replaced as one.
                if (regularMonthBegin != -1 && curMonthEnd != -1)
                    replaceItems.Add(new ReplaceInfo(regularMonthBegin, curMonthEnd, tempStrValue));

            }
            else
            {
                //видаляємо всі компоненти календаря навігатора
                int prevBlockBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Prev"));
                // Each of the Prev, Months and Next blocks is removed only if its begin marker is
                // found.
                int prevBlockEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Prev")) + Helpers.EndComponentStr("Prev").Length;
                if (prevBlockBegin != -1)
                    replaceItems.Add(new ReplaceInfo(prevBlockBegin, prevBlockEnd, ""));

                prevBlockBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Months"));
                prevBlockEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Months")) + Helpers.EndComponentStr("Months").Length;
                if (prevBlockBegin != -1)
                    replaceItems.Add(new ReplaceInfo(prevBlockBegin, prevBlockEnd, ""));

                prevBlockBegin = navigatorStr.IndexOf(Helpers.BeginComponentStr("Next"));
                prevBlockEnd = navigatorStr.IndexOf(Helpers.EndComponentStr("Next")) + Helpers.EndComponentStr("Next").Length;
                if (prevBlockBegin != -1)
                    replaceItems.Add(new ReplaceInfo(prevBlockBegin, prevBlockEnd, ""));
            }

            // Any {Year} left outside the year list, such as in a heading, gets the current year.
            return Helpers.ReplaceItemsInStr(navigatorStr, replaceItems).Replace("{Year}", curYear.ToString());
        }

        /// <summary>
        /// Returns the records whose dateField matches dateStr, each as a map from fieldSource
        /// column name to value. Returns null when no connection can be used.
        /// </summary>
        private List<Dictionary<string, string>> LoadEvents(string dateStr, List<CCComponent> components)
        {
            // A new connection is opened when there is none or its State is not 1; otherwise the
            // open one is reused.
            if (_connection == null || _connection.State != 1)
            {
                string connectonName = _calendarComponent.getProperty("connection");
                if (string.IsNullOrEmpty(connectonName))
                    return null;

                IConnections connections = (IConnections)Helpers.Project.connections;
                try
                {
                    // The project's connection property is set to the calendar's connection name
                    // before Open, and Open is given the project.
                    Helpers.Project.putProperty("connection", connectonName);
                    _connection = connections.Open(Helpers.Project);
                }
                catch (Exception ex)
                {
                    // On failure the connection stays null, so each later day tries again and
                    // records another warning.
                    _connection = null;
                    ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_UNABLE_TO_OPEN_CONNECTION").GetParametrizedString(connectonName) + "\r\n";
                    Logger.Log("CalendarParser.Parse::Unable to Open Connection '" + connectonName + "' ErrorMsg = '" + ex.Message + "'");

                    return null;
                }
            }

            IDefSQL db = _connection.SQL;
            // The query is built by concatenating the calendar's dataSource and dateField
            // properties with dateStr, and compares the field formatted with 'dd_mm_yyyy' against
            // the dd_MM_yyyy string from ParseDay.
            db.SQLStatment = "SELECT * from " + _calendarComponent.getProperty("dataSource") + " WHERE format(" 
                + _calendarComponent.getProperty("dateField") + ", 'dd_mm_yyyy')= '" + dateStr + "'";

            // The statement is used as written, with no separate parameters, then prepared and
            // opened.
            db.ParameterType = SQLParameterType.SQLParameterFromSQL;
            db.Prepare();
            db.OpenSchemaDesign();

            List<Dictionary<string, string>> resultList = new List<Dictionary<string, string>>();

            db.MoveFirst();

            // Each distinct fieldSource gets an entry, so two components bound to one column share
            // a single lookup.
            Dictionary<string, Pair> desiredLocations = new Dictionary<string, Pair>();
            foreach(CCComponent component in components)
            {
              string tempValue = component.getProperty("fieldSource");
              if(!desiredLocations.ContainsKey(tempValue))
                desiredLocations.Add(tempValue, new Pair(-1,""));
            }
            IDefFields fields = db.Fields;
            // Column names are matched exactly against fieldSource values. Unmatched names keep
            // index -1 and are left out of every record.
            for (int fieldID = 0; fieldID < fields.Count; fieldID++)
            {
                string fieldName = fields[fieldID].Name;
                if (desiredLocations.ContainsKey(fieldName))
                  desiredLocations[fieldName].Index = fieldID;
            }

            // Records are read only when the recordset is not at Eof after MoveFirst.
            if (db.Eof == 0)
            {
                db.MoveNext();
                do
                {
                    Dictionary<string, string> eventRec = new Dictionary<string, string>();
                    
                    IDefFields curfields = db.Fields;
                    foreach (KeyValuePair<string, Pair> fieldPair in desiredLocations)
                    {
                        // A record holds only matched columns, so ParseDay falls back to an empty
                        // value for the rest.
                        if(fieldPair.Value.Index!=-1)
                            eventRec.Add(fieldPair.Key, curfields[fieldPair.Value.Index].Value);
                    }

                  // Records are added in read order until Eof becomes nonzero.
                  resultList.Add(eventRec);
                  db.MoveNext();
                } while (db.Eof == 0);
            }

            // Only the recordset is closed; the connection stays open for the next day.
            db.CloseRecordset();

            // With no matching rows this is an empty list, and ParseDay removes the EventRow
            // block.
            return resultList;

        }
    }
}
