/*
 * Draws up to twelve bars, one per month of CurrentViewingDate's year, scaled against the busiest
 * month, with a button under every month. CurrentViewingDate and TimeLineItems must be set before
 * Draw, which filters the items by that year. Draw fills itemsByKey once; it holds only months
 * that have items and decides which bars appear and which buttons are enabled. Clicking an enabled
 * button raises ViewDateEvent with the first day of that month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class MonthView : UserControl {
        /// <summary>
        /// Maps month number 1 to 12 to that month's items. Months without items are absent.
        /// </summary>
        Dictionary<int, List<ITimeLineItem>> itemsByKey = new Dictionary<int, List<ITimeLineItem>>();
        /// <summary>
        /// Guards Draw so itemsByKey is filled only once, because a second fill would hit duplicate
        /// keys in Add.
        /// </summary>
        private bool initialised = false;

        public MonthView() {
            InitializeComponent();
        }
        public DateTime CurrentViewingDate { get; set; }
        public static readonly DependencyProperty ItemsDataTemplateProperty = DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(MonthView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }
        public static readonly DependencyProperty TimeLineItemsProperty = DependencyProperty.Register("TimeLineItems", typeof(List<ITimeLineItem>), typeof(MonthView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimeLineItemsChanged)));
        public List<ITimeLineItem> TimeLineItems {
            get { return (List<ITimeLineItem>)this.GetValue(TimeLineItemsProperty); }
            set { this.SetValue(TimeLineItemsProperty, value); }
        }
        private static void OnTimeLineItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        public void Draw() {
            // An empty list returns before the guard is set, so a later call with items still
            // draws.
            if (this.TimeLineItems.Count() == 0) return;
            if (this.initialised) return;
            this.grid.Children.Clear();
            int barHeight = (int)this.Height - 35;
            int yMax = 0;
            // Each column takes a twelfth of ActualWidth but never less than 70 pixels: a width of
            // 600 gives 70, and 1200 gives 100.
            double width = this.ActualWidth / 12 > 70 ? this.ActualWidth / 12 : 70;
            foreach (ColumnDefinition columnDefinition in this.grid.ColumnDefinitions) {
                columnDefinition.Width = new GridLength(width, GridUnitType.Pixel);
            }
            for (int month = 1; month < 13; month++) {
                var payload = this.TimeLineItems.Where(t => t.ItemTime.Year == this.CurrentViewingDate.Year && t.ItemTime.Month == month).ToList();
                if (payload != null && payload.Count > 0) this.itemsByKey.Add(month, payload);
            }
            // yMax is the largest monthly count. Every bar shares it, so bar heights compare
            // across months.
            if (this.itemsByKey.Count > 0) yMax = this.itemsByKey.Select(x => x.Value.Count).Max();
            for (int month = 1; month < 13; month++) {
                List<ITimeLineItem> payload;
                if (this.itemsByKey.TryGetValue(month, out payload)) {
                    var bar = new ItemsBar();
                    bar.ItemsDataTemplate = this.ItemsDataTemplate;
                    bar.Height = barHeight;
                    bar.Width = width;
                    bar.TimeLineItems = payload;
                    bar.MaximumItemsForGraphAcrossAllBars = yMax;
                    bar.Loaded += (object s, RoutedEventArgs e) => bar.Draw();
                    bar.SetValue(Grid.ColumnProperty, month - 1);
                    bar.SetValue(Grid.RowProperty, 0);
                    this.grid.Children.Add(bar);
                }
                // A button is added for each of the twelve months, including months without a bar.
                this.grid.Children.Add(this.CreateButton(month, month - 1));
            }

            this.initialised = true;
        }
        public event EventHandler<DateEventArgs> ViewDateEvent;
        private void OnViewDateEvent(DateTime currentViewingDate) {
            var handler = this.ViewDateEvent;
            if (handler != null) handler(this, new DateEventArgs(currentViewingDate));
        }
        private Button CreateButton(int month, int column) {
            var btn = new Button();
            btn.Content = DataHelper.GetNameOfMonth(month);

            // The style is optional. Without the resource, the button keeps its default look.
            var buttonStyle = this.Resources["graphSectionButtonStyle"] as Style;
            if (buttonStyle != null) {
                btn.Style = buttonStyle;
            }
            btn.Click += this.Button_Click;
            // Tag carries the first day of the month, which Button_Click reads back to raise
            // ViewDateEvent.
            btn.Tag = new DateTime(this.CurrentViewingDate.Year, month, 1);
            // The button is enabled only when the month has items, so only populated months can be
            // opened.
            btn.IsEnabled = this.itemsByKey.ContainsKey(month);
            btn.SetValue(Grid.RowProperty, 1);
            btn.SetValue(Grid.ColumnProperty, column);
            return btn;
        }
        
        private void Button_Click(object sender, RoutedEventArgs e) {
            var btn = (Button)sender;
            this.OnViewDateEvent((DateTime)btn.Tag);
        }
    }
}
