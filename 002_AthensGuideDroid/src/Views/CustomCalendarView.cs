/*
 * Shows a month calendar as a 42-cell grid that starts on the Sunday on or before the first of the
 * month, with previous and next buttons and a title localized by culture. The outer view holds the
 * shown month, the selected date and the event dates. Each rebuild of the day list passes that
 * state to one nested adapter, which styles every cell (today, event dot, selection, hidden days
 * from other months) and reuses cell views through a holder kept in Tag. Taps on days of the
 * current month and month switches update the selection and raise OnCellClicked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using AndroidGV = Android.Views;
using JaveLang = Java.Lang;

namespace AthensGuide.Droid.Views
{
    public class CustomCalendarView : LinearLayout
    {
        /// <summary>
        /// Six weeks of seven days covers any month: at most six leading days plus 31 days is 37
        /// cells.
        /// </summary>
        private const int DAYS_COUNT = 42;
        private LinearLayout _header;
        private ImageView _btnPrev;
        private ImageView _btnNext;
        private TextView _txtDate;
        private GridView _grid;
        private DateTime _currentDate = DateTime.Now;
        private DateTime _selectedDate = DateTime.Now;
        private CultureInfo _culture = new CultureInfo("en");
        /// <summary>
        /// The adapter reduces these dates to their Date part, so any time of day is ignored when
        /// cells are matched.
        /// </summary>
        private HashSet<DateTime> _events = new HashSet<DateTime>();

        private const string DateFormat = "MMM yyyy";

        private CalendarDaysAdapter _adapter;

        public CustomCalendarView(Context context) : base(context)
        {
            Initialize(context);
        }

        public CustomCalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public delegate void CellClickedDelegate(DateTime cell);

        public event CellClickedDelegate OnCellClicked;

        /// <summary>
        /// Null clears all events. The grid is rebuilt at once, so dots appear without a change of
        /// month.
        /// </summary>
        public void SetEventDates(List<DateTime> eventDates)
        {
            _events = new HashSet<DateTime>(eventDates ?? new List<DateTime>());
            UpdateCalendarDays();
        }

        private void Initialize(Context context)
        {
            // Inflating into this view must come first, because the lookups below search the
            // inflated children and the update calls use the fields those lookups fill.
            LayoutInflater.From(context).Inflate(Resource.Layout.calendar_layout, this);
            AssignUiElements();
            AssignClickListener();
            UpdateCalendarDays();
            UpdateCalendarTitle();
        }

        public void SetLocale(string locale)
        {
            CultureInfo effectiveCultureInfo;

            // An unknown culture name makes the constructor throw; the call then does nothing and
            // the previous culture stays in use.
            try
            {
                effectiveCultureInfo = new CultureInfo(locale);
            }
            catch (System.Exception)
            {
                return;
            }

            // Only the title and the header names depend on the culture, so the day grid is not
            // rebuilt.
            this._culture = effectiveCultureInfo;
            UpdateCalendarTitle();
            LocalizeDayTitles();
        }

        private void AssignUiElements()
        {
            _header = FindViewById<LinearLayout>(Resource.Id.header);
            _btnPrev = FindViewById<ImageView>(Resource.Id.calendar_prev_button);
            _btnNext = FindViewById<ImageView>(Resource.Id.calendar_next_button);
            _txtDate = FindViewById<TextView>(Resource.Id.calendar_date_display);
            _grid = FindViewById<GridView>(Resource.Id.calendar_grid);
        }

        private void AssignClickListener()
        {
            _btnPrev.Click += (sender, args) => ToggleMonth(false);
            _btnNext.Click += (sender, args) => ToggleMonth(true);
            _grid.ItemClick += GridOnItemClick;
        }

        private void GridOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            var selectedCell = _adapter[itemClickEventArgs.Position];
            // Taps on days from the neighbouring months are ignored, which matches the adapter
            // hiding their text.
            if (selectedCell.Month != _currentDate.Month)
            {
                return;
            }

            _selectedDate = selectedCell;
            // Only triggers a redraw so the selection background moves; the list of days is not
            // rebuilt.
            _adapter.SetSelectedDay(_selectedDate);
            if (OnCellClicked != null)
                OnCellClicked.Invoke(selectedCell);
        }

        /// <summary>
        /// Changing month resets the selection to the 1st of the new month and reports it through
        /// OnCellClicked, so subscribers learn of the switch without a tap. The grid and title are
        /// then rebuilt.
        /// </summary>
        private void ToggleMonth(bool next)
        {
            _currentDate = _currentDate.AddMonths(next ? 1 : -1);
            _selectedDate = new DateTime(_currentDate.Year, _currentDate.Month, 1);
            if (OnCellClicked != null)
                OnCellClicked.Invoke(_selectedDate);

            UpdateCalendarDays();
            UpdateCalendarTitle();

        }



        /// <summary>
        /// Supplies the 42 dates to the GridView and decides each cell's look from the shown month,
        /// the selected day, today and the event days.
        /// </summary>
        private class CalendarDaysAdapter : BaseAdapter<DateTime>
        {
            private DateTime _currentDay;
            private List<DateTime> _calendarDays;
            private HashSet<DateTime> _eventDays;
            private DateTime _selectedDay;

            /// <summary>
            /// Captured when the adapter is created. The adapter is kept for the life of the view,
            /// so "today" stays the date it had at that moment.
            /// </summary>
            private readonly DateTime _today = DateTime.Now;
            private readonly Color _defaultTextColor = Color.ParseColor("#000000");
            private readonly Color _defaultBgColor = Color.ParseColor("#ffffff");
            private readonly Color _currentDayBgColor = Color.ParseColor("#01aef0");
            private readonly Color _currentDayTextColor = Color.ParseColor("#ffffff");

            public CalendarDaysAdapter(DateTime currentDay, DateTime selectedDay, List<DateTime> calendarDays, HashSet<DateTime> eventDays)
            {
                _selectedDay = selectedDay;
                _currentDay = currentDay;
                _calendarDays = calendarDays;
                // Example: an event at 14:30 is stored as midnight of its day, so it still marks
                // that day's cell. Null gives no events.
                _eventDays = eventDays != null ? new HashSet<DateTime>(eventDays.Select(a => a.Date)) : new HashSet<DateTime>();
            }

            public void SetData(DateTime currentDay, DateTime selectedDay, List<DateTime> calendarDays, HashSet<DateTime> eventDays)
            {
                _currentDay = currentDay;
                _selectedDay = selectedDay;
                _calendarDays = calendarDays;
                _eventDays = eventDays != null ? new HashSet<DateTime>(eventDays.Select(a => a.Date)) : new HashSet<DateTime>();
                // All state is replaced in place, so the GridView keeps the same adapter instance
                // across month changes.
                NotifyDataSetChanged();
            }

            public void SetSelectedDay(DateTime selectedDay)
            {
                _selectedDay = selectedDay;
                NotifyDataSetChanged();
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override int Count
            {
                get { return _calendarDays.Count; }
            }

            public override DateTime this[int position]
            {
                get { return _calendarDays[position]; }
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var cellDate = this[position];
                CalendarDayHolder holder;

                // A recycled cell already carries its holder in Tag, which spares the view
                // lookups. A new cell is inflated without a parent and gets a holder attached.
                if (convertView == null)
                {
                    convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.calendar_day, null);
                    holder = new CalendarDayHolder(convertView);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (CalendarDayHolder)convertView.Tag;

                }

                // Styles are layered because cells are reused, so each cell is reset first.
                // Today's colours come next, then the event dot, then the selection background,
                // and last, days from other months have their text and dot hidden whatever came
                // before.
                SetDefaultStyle(holder);

                if (cellDate.Date == _today.Date)
                {
                    SetCurrentDayCellStyle(holder);
                }

                if (_eventDays.Any(a => a.Date == cellDate.Date))
                {
                    SetEventCellStyle(holder);
                }

                if (_selectedDay.Date == cellDate.Date)
                {
                    // The selected day gets its own round background when it is also today, since
                    // today's cell already has a coloured container.
                    if (_selectedDay.Date == _today.Date)
                    {
                        SetSelectedCurrentDayCellStyle(holder);
                    }
                    else
                    {
                        SetSelectedCellStyle(holder);
                    }
                }

                // Only the month is compared. The grid holds at most the adjacent months, so the
                // year never decides the result, even for December and January.
                if (cellDate.Month != _currentDay.Month)
                {
                    SetOutOfMonthCellStyle(holder);
                }

                holder.TextView.Text = cellDate.Day.ToString();

                return convertView;
            }
            private void SetDefaultStyle(CalendarDayHolder cell)
            {
                cell.TextView.Visibility = ViewStates.Visible;
                cell.TextView.SetTextColor(_defaultTextColor);
                // Resource id 0 clears a round selection background left over from an earlier use
                // of this cell.
                cell.TextView.SetBackgroundResource(0);
                cell.Img.Visibility = ViewStates.Invisible;
                // Restores the normal dot, which the today style replaces with another drawable.
                cell.Img.SetBackgroundResource(Resource.Drawable.calendar_event_dot);
                cell.CellContainer.SetBackgroundColor(_defaultBgColor);

            }

            private void SetOutOfMonthCellStyle(CalendarDayHolder cell)
            {
                // Invisible rather than Gone, so the cell keeps its size and the grid stays
                // aligned.
                cell.TextView.Visibility = ViewStates.Invisible;
                cell.Img.Visibility = ViewStates.Invisible;
            }

            private void SetSelectedCellStyle(CalendarDayHolder cell)
            {
                cell.TextView.SetBackgroundResource(Resource.Drawable.calendar_round_bg);
            }

            private void SetSelectedCurrentDayCellStyle(CalendarDayHolder cell)
            {
                cell.TextView.SetBackgroundResource(Resource.Drawable.calendar_current_day_round_bg);
            }

            private void SetEventCellStyle(CalendarDayHolder cell)
            {
                cell.Img.Visibility = ViewStates.Visible;
            }

            private void SetCurrentDayCellStyle(CalendarDayHolder cell)
            {
                cell.TextView.SetTextColor(_currentDayTextColor);
                cell.CellContainer.SetBackgroundColor(_currentDayBgColor);
                // Today's cell switches to a second dot drawable to suit its coloured container.
                // The dot shows only if the event style then makes it visible.
                cell.Img.SetBackgroundResource(Resource.Drawable.calendar_event_dot_selected);

            }
        }

        /// <summary>
        /// Derives from Java.Lang.Object so that it can be stored in a view's Java-side Tag.
        /// </summary>
        private class CalendarDayHolder : Java.Lang.Object
        {
            public readonly TextView TextView;
            public readonly ImageView Img;
            public readonly RelativeLayout CellContainer;


            public CalendarDayHolder(View container)
            {
                TextView = container.FindViewById<TextView>(Resource.Id.day_txt);
                Img = container.FindViewById<ImageView>(Resource.Id.day_image);
                CellContainer = container.FindViewById<RelativeLayout>(Resource.Id.day_vs_txt_contaier);
            }
        }

        /// <summary>
        /// Builds the 42 dates, starting on the Sunday on or before the 1st. Example: if the 1st is
        /// a Wednesday (DayOfWeek value 3), the grid starts three days earlier.
        /// </summary>
        private void UpdateCalendarDays()
        {
            var calendarDays = new List<DateTime>();
            var firstOfMonth = new DateTime(_currentDate.Year, _currentDate.Month, 1);
            var weekDay = (int)firstOfMonth.DayOfWeek;
            var from = firstOfMonth.AddDays(-weekDay);

            while (calendarDays.Count < DAYS_COUNT)
            {
                var newDay = new DateTime(from.Year, from.Month, from.Day);
                calendarDays.Add(newDay);
                from = from.AddDays(1);
            }

            // The adapter is created and attached once, during Initialize; every later call reuses
            // it through SetData.
            if (_adapter == null)
            {
                _adapter = new CalendarDaysAdapter(_currentDate, _selectedDate, calendarDays, _events);
                _grid.Adapter = _adapter;
            }
            else
            {
                _adapter.SetData(_currentDate, _selectedDate, calendarDays, _events);
            }
        }

        private void UpdateCalendarTitle()
        {
            _txtDate.Text = _currentDate.ToString(DateFormat, _culture);
        }

        /// <summary>
        /// Expects the header's children to be TextViews in Sunday-first order. Child i gets the
        /// abbreviated name for DayOfWeek i, which matches the Sunday start of the grid.
        /// </summary>
        private void LocalizeDayTitles()
        {
            var count = _header.ChildCount;
            for (var i = 0; i < count; i++)
            {
                ((TextView)_header.GetChildAt(i)).Text = _culture.DateTimeFormat.GetAbbreviatedDayName((DayOfWeek)i);
            }
        }
    }
}
