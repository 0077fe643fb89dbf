/*
 * Lays out one month in a grid with one column per day of the month. Row 0 holds an ItemsBar for
 * each day that has items, and row 1 holds a numbered button for every day. Draw reads
 * CurrentViewingDate, TimeLineItems, ItemsDataTemplate and the control's size. It builds the grid
 * only once per instance, and a day button raises ViewDateEvent with that day's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class DaysView : UserControl {
        /// <summary>
        /// Maps a 1-based day number to the items on that day. Days with no items get no entry.
        /// </summary>
        Dictionary<int, List<ITimeLineItem>> itemsByKey = new Dictionary<int, List<ITimeLineItem>>();
        private bool initialised = false;

        public DaysView() {
            InitializeComponent();
        }
        public DateTime CurrentViewingDate { get; set; }
        public DataTemplate ItemsDataTemplate { get; set; }
        public List<ITimeLineItem> TimeLineItems { get; set; }
        public event EventHandler<DateEventArgs> ViewDateEvent;

        /// <summary>
        /// Returns without drawing when there are no items. After the first successful draw, the
        /// initialised flag makes every later call a no-op, so changing properties afterwards does
        /// not rebuild the grid.
        /// </summary>
        public void Draw() {
            if (this.TimeLineItems.Count == 0) return;
            if (this.initialised) return;
            this.grid.Children.Clear();
            int days = this.CurrentViewingDate.DaysOfMonth();
            // Each column is an equal share of the width, with a minimum of 25 pixels. For
            // example, 620 / 31 = 20 becomes 25, while 930 / 31 = 30 stays 30.
            double width = this.ActualWidth / days > 25 ? this.ActualWidth / days : 25;
            for (int day = 1; day <= days; day++) {
                this.grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Pixel) });
                var payload = this.TimeLineItems.Where(t => t.ItemTime.Year == this.CurrentViewingDate.Year && t.ItemTime.Month == this.CurrentViewingDate.Month && t.ItemTime.Day == day).ToList();
                if (payload.Count > 0) this.itemsByKey.Add(day, payload);
            }
            // Every bar receives the largest single-day count, so all bars share one vertical
            // scale. For example, counts of 1 and 3 give every bar a maximum of 3.
            int yMax = this.itemsByKey.Count > 0 ? this.itemsByKey.Values.Max(x => x.Count) : 0;
            foreach (var dayItems in this.itemsByKey) {
                var bar = new ItemsBar();
                bar.ItemsDataTemplate = this.ItemsDataTemplate;
                bar.Height = (int)this.Height - 35;
                bar.Width = width;
                bar.TimeLineItems = dayItems.Value;
                bar.MaximumItemsForGraphAcrossAllBars = yMax;
                // Drawing waits for Loaded so the bar has been attached and measured before it
                // lays out its items.
                bar.Loaded += (s, e) => bar.Draw();
                // Day numbers start at 1 and grid columns start at 0, hence the subtraction.
                bar.SetValue(Grid.ColumnProperty, dayItems.Key - 1);
                bar.SetValue(Grid.RowProperty, 0);
                this.grid.Children.Add(bar);
            }
            for (int day = 1; day <= days; day++) {
                // `date` is declared inside the loop, so each button's click lambda captures its
                // own day rather than the final loop value.
                var date = new DateTime(this.CurrentViewingDate.Year, this.CurrentViewingDate.Month, day);
                var btn = new Button { Content = day, IsEnabled = this.itemsByKey.ContainsKey(day) };
                btn.Click += (s, e) => this.ViewDateEvent?.Invoke(this, new DateEventArgs(date));
                btn.SetValue(Grid.RowProperty, 1);
                btn.SetValue(Grid.ColumnProperty, day - 1);
                this.grid.Children.Add(btn);
            }
            this.initialised = true;
        }
    }
}
