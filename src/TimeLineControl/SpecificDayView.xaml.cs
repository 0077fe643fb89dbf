/*
 * Shows one day's timeline items in a list beside a disabled button that carries the viewing date,
 * and turns a selection in the list into a bubbling TimeLineItemClicked routed event. Items and
 * the item template arrive through dependency properties that only Draw reads, and their change
 * callbacks do nothing. Draw fills the view once; after its first full run, later calls return
 * without touching the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public partial class SpecificDayView : UserControl
    {
        public SpecificDayView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by Draw after its first full run; once it is true, new items or template values are
        /// not applied.
        /// </summary>
        private bool initialised = false;

        public DateTime CurrentViewingDate { get; set; }

        public static readonly RoutedEvent TimeLineItemClickedEvent = EventManager.RegisterRoutedEvent(
    "TimeLineItemClicked", RoutingStrategy.Bubble, typeof(TimeLineItemClickedEventHandler), typeof(SpecificDayView));

        public event TimeLineItemClickedEventHandler TimeLineItemClicked
        {
            add { AddHandler(TimeLineItemClickedEvent, value); }
            remove { RemoveHandler(TimeLineItemClickedEvent, value); }
        }

        public void Draw()
        {
            // Nothing is built for an empty list, and initialised stays false, so a later call
            // that has items can still draw.
            if (TimeLineItems.Count() == 0) return;

            if (initialised) return;

            lst.ItemsSource = TimeLineItems;
            // Starts with nothing selected, so the first real selection counts as a change.
            lst.SelectedIndex = -1;
            lst.ItemTemplate = ItemsDataTemplate;


            // The date button goes into column 0; CreateButton also places it in grid row 1.
            grid.Children.Add(CreateButton(CurrentViewingDate, 0));

            initialised = true;
        }


        /// <summary>
        /// Wraps the selected item in TimeLineArgs and raises it as a bubbling event;
        /// TimeLineControl listens for this event and re-raises it as its own.
        /// </summary>
        private void lst_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var res = new TimeLineArgs(TimeLineItemClickedEvent, (ITimeLineItem)lst.SelectedItem);

            this.RaiseEvent(res);
        }

        /// <summary>
        /// The button shows the CurrentViewingDate property and is disabled, so it serves only as a
        /// label; the style is applied only when "graphSectionButtonStyle" is found in resources.
        /// </summary>
        private System.Windows.Controls.Button CreateButton(DateTime currentDate, int column)
        {
            var button = new System.Windows.Controls.Button();

            button.Content = CurrentViewingDate;
            button.IsEnabled = false;
            var style = (System.Windows.Style)this.Resources["graphSectionButtonStyle"];
            if (style != null)
            {
                button.Style = style;
            }
            button.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
            button.SetValue(System.Windows.Controls.Grid.ColumnProperty, column);

            return button;
        }

        #region Datatemplate

        public static readonly DependencyProperty ItemsDataTemplateProperty =
         DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(SpecificDayView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));

        public DataTemplate ItemsDataTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemsDataTemplateProperty);
            }
            set
            {
                SetValue(ItemsDataTemplateProperty, value);
            }
        }

        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion Datatemplate

        #region TimeLineItems

        public static readonly DependencyProperty TimeLineItemsProperty =
                DependencyProperty.Register("TimeLineItems", typeof(List<ITimeLineItem>), typeof(SpecificDayView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimeLineItemsChanged)));


        public List<ITimeLineItem> TimeLineItems
        {
            get
            {
                return (List<ITimeLineItem>)GetValue(TimeLineItemsProperty);
            }
            set
            {
                SetValue(TimeLineItemsProperty, value);
            }
        }

        private static void OnTimeLineItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion TimeLineItems
    }
}
