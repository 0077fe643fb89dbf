/*
 * The public timeline control. It owns the current zoom-level state, shows that state's drawing
 * control, watches the bound item collection, and republishes item clicks from its inner views as
 * its own bubbling TimeLineItemClicked event. It starts at the decades level for the current date.
 * Each navigation replaces State, and the new state's control is placed in transitionBox and draws
 * itself when loaded. Adding, removing or replacing items calls Refresh, which passes the call to
 * the current state.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TimeLineControl
{
    /// <summary>
    /// Interaction logic for TimeLineControl.xaml
    /// </summary>
    public partial class TimeLineControl : UserControl, IDisposable
    {
        public TimeLineControl()
        {
            InitializeComponent();

            // State has to exist before any items arrive, because Refresh and navigation read it;
            // the decades view opens around DateTime.Now.
            State = new ViewingDecadesState(this, new NavigateArgs(DateTime.Now, NavigatingToSource.Decades));

            // Catches item-click events bubbling up from the inner views so they can be re-raised
            // under this control's own event.
            this.AddHandler(ItemsBar.TimeLineItemClickedEvent, new TimeLineItemClickedEventHandler(ItemBarRecieveSelectedItem));
            this.AddHandler(SpecificDayView.TimeLineItemClickedEvent, new TimeLineItemClickedEventHandler(SpecificDayRecieveSelectedItem));
        }

        #region TimeLineItemClickedEvent
        // Declare a routed event
        public static readonly RoutedEvent TimeLineItemClickedEvent = EventManager.RegisterRoutedEvent(
    "TimeLineItemClicked", RoutingStrategy.Bubble, typeof(TimeLineItemClickedEventHandler), typeof(TimeLineControl));
        public event TimeLineItemClickedEventHandler TimeLineItemClicked
        {
            add { AddHandler(TimeLineItemClickedEvent, value); }
            remove { RemoveHandler(TimeLineItemClickedEvent, value); }
        }
        #endregion TimeLineItemClickedEvent

        /// <summary>
        /// Public static and writable, so a change affects every instance.
        /// </summary>
        public static int PREFERRED_ITEM_HEIGHT = 30;
        public static int PREFERRED_DECADE_WIDTH = 15;

        #region TimeLineItems

        public static readonly DependencyProperty TimeLineItemsProperty =
                DependencyProperty.Register("TimeLineItems", typeof(ObservableCollection<ITimeLineItem>), typeof(TimeLineControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimeLineItemsChanged)));


        public ObservableCollection<ITimeLineItem> TimeLineItems
        {
            get
            {
                return (ObservableCollection<ITimeLineItem>)GetValue(TimeLineItemsProperty);
            }
            set
            {
                SetValue(TimeLineItemsProperty, value);
            }
        }

        /// <summary>
        /// Acts only on a non-null new collection: it unhooks the old collection, hooks the new one
        /// and refreshes the view.
        /// </summary>
        private static void OnTimeLineItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeLineControl timeLineControl = (TimeLineControl)d;

            if (e.NewValue != null)
            {
                if (e.OldValue != null)
                {
                    var oldCollection = (ObservableCollection<ITimeLineItem>)e.OldValue;
                    oldCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(timeLineControl.TimelineItems_CollectionChanged);
                }


                var collection = (ObservableCollection<ITimeLineItem>)e.NewValue;
                // With this hook in place, later Add or Remove calls reach Refresh without the
                // property being reassigned.
                collection.CollectionChanged += new NotifyCollectionChangedEventHandler(timeLineControl.TimelineItems_CollectionChanged);


                timeLineControl.Refresh();
            }
        }
        #endregion TimeLineItems

        #region Datatemplate

        public static readonly DependencyProperty ItemsDataTemplateProperty =
    DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(TimeLineControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));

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

        private void TimelineItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Passes the clicked item through unchanged, so users need to listen only to this
        /// control's TimeLineItemClicked.
        /// </summary>
        private void ItemBarRecieveSelectedItem(object sender, TimeLineArgs e)
        {
            TimeLineArgs selectedItemEvent = new TimeLineArgs(TimeLineItemClickedEvent, e.SourceTimeLineItem);

            RaiseEvent(selectedItemEvent);
        }

        private void SpecificDayRecieveSelectedItem(object sender, TimeLineArgs e)
        {
            TimeLineArgs selectedItemEvent = new TimeLineArgs(TimeLineItemClickedEvent, e.SourceTimeLineItem);

            RaiseEvent(selectedItemEvent);
        }

        /// <summary>
        /// Does nothing while State is null.
        /// </summary>
        internal void Refresh()
        {
            if (State != null) State.Refresh();
        }

        internal void NavigateDown()
        {
            State.NavigateDown(this);
        }

        internal void NavigateUp()
        {
            State.NavigateUp(this);
        }

        IState state;
        /// <summary>
        /// Setting State swaps the displayed control at once; the value must not be null, because
        /// its StateVisualiser is read.
        /// </summary>
        internal IState State
        {
            get { return state; }
            set
            {

                state = value;
                transitionBox.Content = state.StateVisualiser;
            }

        }

        /// <summary>
        /// Removes the two routed handlers added in the constructor; new delegates over the same
        /// methods and instance match the ones added.
        /// </summary>
        public void Dispose()
        {
            RemoveHandler(ItemsBar.TimeLineItemClickedEvent, new TimeLineItemClickedEventHandler(ItemBarRecieveSelectedItem));
            RemoveHandler(SpecificDayView.TimeLineItemClickedEvent, new TimeLineItemClickedEventHandler(SpecificDayRecieveSelectedItem));
        }
    }
}
