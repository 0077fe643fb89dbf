/*
 * Draws one vertical bar of time-line items on a canvas and lists those items in a popup when part
 * of the bar is clicked. Draw builds rectangles from TimeLineItems: one stacked segment per item
 * when they all fit at the preferred height, otherwise one block whose height is scaled against
 * MaximumItemsForGraphAcrossAllBars. Each rectangle's Tag holds either one item or the whole list,
 * and Item_MouseDown loads that into the popup list. Picking an entry closes the popup and raises
 * the bubbling TimeLineItemClicked event with that item. Dispose detaches the mouse handlers that
 * Draw attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TimeLineControl
{
    /// <summary>
    /// Interaction logic for ItemsBar.xaml
    /// </summary>
    public partial class ItemsBar : UserControl, IDisposable
    {
        public ItemsBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bubble routing lets handlers on ancestor elements receive the event that
        /// lst_SelectionChanged raises.
        /// </summary>
        public static readonly RoutedEvent TimeLineItemClickedEvent =
        EventManager.RegisterRoutedEvent("TimeLineItemClicked", RoutingStrategy.Bubble, typeof(TimeLineItemClickedEventHandler), typeof(ItemsBar));
        public event TimeLineItemClickedEventHandler TimeLineItemClicked
        {
            add { AddHandler(TimeLineItemClickedEvent, value); }
            remove { RemoveHandler(TimeLineItemClickedEvent, value); }
        }

        /// <summary>
        /// Draw uses this as the denominator when scaling a bar that is too crowded to split, so
        /// bars given the same value share one scale; it is divided by only when it is larger than
        /// the item count, so zero never reaches the division.
        /// </summary>
        private int maximumItemsForGraphAcrossAllBars = 0;
        public int MaximumItemsForGraphAcrossAllBars
        {
            get { return maximumItemsForGraphAcrossAllBars; }
            set { maximumItemsForGraphAcrossAllBars = value; }
        }

        public static readonly DependencyProperty ItemsDataTemplateProperty = DependencyProperty.Register(
        "ItemsDataTemplate", typeof(DataTemplate), typeof(ItemsBar),
        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));

        public DataTemplate ItemsDataTemplate
        {
            get { return (DataTemplate)GetValue(ItemsDataTemplateProperty); }
            set { SetValue(ItemsDataTemplateProperty, value); }
        }

        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (ItemsBar)d;
            // Forwards the template straight to the popup list, so popup entries render with it.
            obj.lst.ItemTemplate = (DataTemplate)e.NewValue;
        }

        public static readonly DependencyProperty TimeLineItemsProperty = DependencyProperty.Register(
        "TimeLineItems", typeof(List<ITimeLineItem>), typeof(ItemsBar),
        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimeLineItemsChanged)));

        public List<ITimeLineItem> TimeLineItems
        {
            get { return (List<ITimeLineItem>)GetValue(TimeLineItemsProperty); }
            set { SetValue(TimeLineItemsProperty, value); }
        }

        /// <summary>
        /// Nothing happens here; a new list is only shown when Draw is next called.
        /// </summary>
        private static void OnTimeLineItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Needs a non-null TimeLineItems and uses this control's Height and Width as the bar's
        /// size; an empty list draws nothing.
        /// </summary>
        internal void Draw()
        {
            // Clearing first stops repeated calls from piling up old rectangles.
            canv.Children.Clear();
            canv.Height = this.Height;

            // With a preferred item height h, a bar of Height 10h shows up to 10 separate
            // segments, and 11 items collapse into one block.
            if (this.TimeLineItems.Count * TimeLineControl.PREFERRED_ITEM_HEIGHT <= this.Height)
            {
                for (int count = 0; count < this.TimeLineItems.Count; count++)
                {
                    Rectangle r = new Rectangle();
                    r.Height = TimeLineControl.PREFERRED_ITEM_HEIGHT;
                    // Width minus 2 with Left at 1 leaves a one-unit gap on each side.
                    r.Width = this.Width - 2;
                    r.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    // The ten brushes repeat, so item 10 gets the same colour as item 0.
                    r.Fill = this.barBrushes[count % this.barBrushes.Length];
                    r.SetValue(Canvas.LeftProperty, (double)1);
                    // Segments stack upward from the bottom edge, with item 0 lowest.
                    r.SetValue(Canvas.BottomProperty, count * r.Height);
                    r.Tag = this.TimeLineItems[count];
                    r.ToolTip = string.Format("Description {0}\r\nItemTime : {1}", this.TimeLineItems[count].Description, this.TimeLineItems[count].ItemTime);
                    r.MouseDown += new MouseButtonEventHandler(Item_MouseDown);
                    canv.Children.Add(r);
                }
            }
            else
            {
                double fullHeight = this.Height; //time line takes whole height
                // Example: 30 items against a maximum of 120 gives 25%, so the block is a quarter
                // of Height; at or above the maximum it fills the full height.
                if (TimeLineItems.Count < MaximumItemsForGraphAcrossAllBars)
                {
                    //relatively small
                    double percentageofMaximum = (double)TimeLineItems.Count / MaximumItemsForGraphAcrossAllBars * 100;
                    fullHeight = this.Height / 100 * percentageofMaximum;
                }
                Rectangle rr = new Rectangle();
                rr.Height = fullHeight;
                rr.Width = this.Width - 2;
                rr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                rr.Fill = this.barBrushes[0];
                rr.SetValue(Canvas.LeftProperty, (double)1);
                rr.SetValue(Canvas.BottomProperty, (double)0);
                // The whole list goes into the Tag, so clicking the block shows every item.
                rr.Tag = this.TimeLineItems;
                rr.ToolTip = string.Format("Collection of timeLines\r\nTo many to show individually");
                rr.MouseDown += new MouseButtonEventHandler(Item_MouseDown);
                canv.Children.Add(rr);
            }
        }

        private System.Windows.Media.Brush[] barBrushes = new System.Windows.Media.Brush[] { Brushes.CornflowerBlue, Brushes.Bisque, Brushes.LightSeaGreen, Brushes.Coral, Brushes.DarkGreen,
        Brushes.DarkSalmon,Brushes.Gray,Brushes.Goldenrod,Brushes.DeepSkyBlue,Brushes.Lavender};

        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //dont allow more until popup is closed
            if (this.pop.IsOpen) return;
            var rec = (Rectangle)sender;
            IEnumerable<ITimeLineItem> itemsToShow = null;
            // An item Tag becomes a one-element sequence, and a list Tag is used as it is; any
            // other Tag leaves itemsToShow null and nothing opens.
            if (rec.Tag is ITimeLineItem)
            {
                itemsToShow = (new List<ITimeLineItem>() { (ITimeLineItem)rec.Tag }).AsEnumerable();
            }
            if (rec.Tag is IEnumerable<ITimeLineItem>) { itemsToShow = (IEnumerable<ITimeLineItem>)rec.Tag; }

            if (itemsToShow != null)
            {
                // Clearing the selection lets a pick of the same entry as last time still fire
                // SelectionChanged; the null selection this causes is ignored there.
                this.lst.SelectedIndex = -1;
                this.lst.ItemsSource = itemsToShow;
                this.pop.IsOpen = true;
            }
        }

        private void HidePopup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The popup to close comes from the button's Tag, and any cast failure is
                // swallowed, so the click then does nothing.
                var pop = (Popup)((Button)sender).Tag;
                pop.IsOpen = false;
            }
            catch { }
        }

        private void lst_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lst.SelectedItem == null) return;
            pop.IsOpen = false;
            //send an event declaring that an item has been selected
            TimeLineArgs p = new TimeLineArgs(TimeLineItemClickedEvent, (ITimeLineItem)this.lst.SelectedItem);
            this.RaiseEvent(p);
        }

        private void btnClosePopup_Click(object sender, RoutedEventArgs e)
        {
            pop.IsOpen = false;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (this.canv.Children.Count > 0)
            {
                // Each child is cast to Rectangle, which matches Draw, since Draw adds only
                // rectangles.
                foreach (Rectangle r in this.canv.Children) { r.MouseDown -= Item_MouseDown; }
            }
        }

        #endregion
    }
}
