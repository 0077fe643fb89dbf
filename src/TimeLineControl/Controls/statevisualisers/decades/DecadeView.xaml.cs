/*
 * Draws ten side-by-side bars, one per year of a decade, scaled against the busiest year, with
 * optional year buttons beneath. DecadeText must be set first, because it loads the decade's years
 * that Draw indexes from 0 to 9 and sets the header text. Draw lays everything out once, guarded
 * by initialised, and skips an empty item list. Clicking a year button or the header raises
 * ViewDateEvent with January 1 of the chosen year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class DecadeView : UserControl {
        /// <summary>
        /// Value last given to DecadeText and passed on to DataHelper.
        /// </summary>
        int decade                                        ;
        public event EventHandler<DateEventArgs> ViewDateEvent;
        private bool initialised = false;
        /// <summary>
        /// Years of the current decade in order. Indexes 0 and 9 give the range shown on the
        /// header.
        /// </summary>
        List<int> yearsForDecade = null;

        public DecadeView() {
            InitializeComponent();
        }

        /// <summary>
        /// When true, the columns share ActualWidth equally and year buttons are added. Otherwise
        /// the columns use the fixed preferred width.
        /// </summary>
        public bool ShouldStretchToFit { private get; set; }

        public int DecadeText {
            set {
                this.decade = value;
                this.yearsForDecade = DataHelper.GetDecadesYearsForDecade(decade);
                this.btnDecadeText.Content = string.Format("{0} - {1}", this.yearsForDecade[0], this.yearsForDecade[9]);
            }
        }
        public static readonly DependencyProperty ItemsDataTemplateProperty = DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(DecadeView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }
        public static readonly DependencyProperty TimeLineItemsProperty = DependencyProperty.Register("TimeLineItems", typeof(List<ITimeLineItem>), typeof(DecadeView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimeLineItemsChanged)));
        public List<ITimeLineItem> TimeLineItems {
            get { return (List<ITimeLineItem>)this.GetValue(TimeLineItemsProperty); }
            set { this.SetValue(TimeLineItemsProperty, value); }
        }
        private static void OnTimeLineItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        public void Draw() {
            // TimeLineItems must be set, since Count is taken on it. An empty list returns before
            // initialised is set, so a later call with items can still draw.
            if (this.TimeLineItems.Count() == 0) return;
            if (this.initialised) return;
            this.grid.Children.Clear();
            // Bars leave 35 pixels of the control's height free, so a Height of 235 gives
            // 200-pixel bars.
            int barHeight = (int)this.Height - 35;
            int yMax = 0;
            List<ITimeLineItem> payload;
            var itemsByKey = new Dictionary<int, List<ITimeLineItem>>();
            double width = TimeLineControl.PREFERRED_DECADE_WIDTH;
            // For example, an ActualWidth of 800 gives ten 80-pixel columns.
            if (this.ShouldStretchToFit) width = this.ActualWidth / 10;
            foreach (ColumnDefinition columnDefinition in this.grid.ColumnDefinitions) {
                columnDefinition.Width = new GridLength(width, GridUnitType.Pixel);
            }
            // Every year gets an entry, even with no items, so the lookup below always succeeds
            // and payload is never null at the button step.
            for (int i = 0; i < 10; i++) {
                payload = this.TimeLineItems.Where(t => t.ItemTime.Year == this.yearsForDecade[i]).ToList();
                itemsByKey.Add(this.yearsForDecade[i], payload);
            }
            // yMax is the largest count for any one year. Every bar receives it, so all bars share
            // one scale.
            if (itemsByKey.Count > 0) yMax = itemsByKey.Select(x => x.Value.Count).Max();
            for (int column = 0; column < 10; column++) {
                int year = this.yearsForDecade[column];
                payload = null;
                if (itemsByKey.TryGetValue(year, out payload)) {
                    var bar = new ItemsBar();
                    bar.ItemsDataTemplate = this.ItemsDataTemplate;
                    bar.Height = barHeight;
                    // All columns were given the same width, so the first one stands for every
                    // bar.
                    bar.Width = this.grid.ColumnDefinitions[0].Width.Value;
                    bar.TimeLineItems = payload;
                    bar.MaximumItemsForGraphAcrossAllBars = yMax;
                    bar.Loaded += (object s, RoutedEventArgs e) => bar.Draw();
                    bar.SetValue(Grid.ColumnProperty, column);
                    bar.SetValue(Grid.RowProperty, 0);
                    this.grid.Children.Add(bar);
                }
                // Buttons appear only when stretching, and each is enabled only if its year has
                // items.
                if (this.ShouldStretchToFit) this.grid.Children.Add(this.CreateButton(year, column, payload.Count > 0));
            }
            this.initialised = true;
        }
        private void OnViewDateEvent(DateTime currentViewingDate) {
            var handler = this.ViewDateEvent;
            if (handler != null) handler(this, new DateEventArgs(currentViewingDate));
        }
        private Button CreateButton(int year, int column, bool hasItems) {
            var btn = new Button();
            btn.Content = year;
            btn.Click += (s, e) => this.OnViewDateEvent(new DateTime(year, 1, 1));
            btn.IsEnabled = hasItems;
            btn.SetValue(Grid.RowProperty, 1);
            btn.SetValue(Grid.ColumnProperty, column);
            return btn;
        }
        private void Button_Click(object sender, RoutedEventArgs e) {
            // The header click opens the decade's last year, at January 1.
            this.OnViewDateEvent(new DateTime(this.yearsForDecade[9], 1, 1));
        }
    }
}
