/*
 * Shows the whole timeline as a row of decades. ReDraw groups the supplied items by decade, sorts
 * the groups by key and adds a DecadeView for each group to spDecades. Choosing a date inside a
 * decade stores that date in CurrentViewingDate and then invokes NavigateDownAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class ViewingDecadesStateControl : UserControl, IStateControl
    {
        public static readonly DependencyProperty ItemsDataTemplateProperty =            DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(ViewingDecadesStateControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public Action NavigateUpAction { get; set; }
        public Action NavigateDownAction { get; set; }
        public DateTime CurrentViewingDate { get; set; }
        /// <summary>
        /// The type is TimeLineControl, and the getter is private, so other code can set this
        /// property but not read it. It hides the inherited FrameworkElement.Parent when accessed
        /// through this type.
        /// </summary>
        public TimeLineControl Parent { private get; set; }

        public ViewingDecadesStateControl() {
            InitializeComponent();
        }
        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// A null list leaves the current content in place. Otherwise the panel is cleared first,
        /// so repeated calls replace the decades instead of appending to them.
        /// </summary>
        public void ReDraw(List<ITimeLineItem> timeLineItems) {
            if (timeLineItems != null) {
                this.spDecades.Children.Clear();
                foreach (var decadeItems in timeLineItems.GroupBy(t => t.ItemTime.Decade()).OrderBy(g => g.Key)) {
                    var dv = new DecadeView {
                        DecadeText = decadeItems.Key,
                        TimeLineItems = decadeItems.ToList(),
                        ItemsDataTemplate = this.ItemsDataTemplate,
                        Height = this.Parent.Height, // the TimeLineControl's: ReDraw can come before this control is loaded and sized
                        Width = 10 * TimeLineControl.PREFERRED_DECADE_WIDTH
                    };
                    dv.ViewDateEvent += this.dv_ViewDateEvent;
                    dv.Loaded += (s, e) => dv.Draw();
                    this.spDecades.Children.Add(dv);
                }
            }
        }
        /// <summary>
        /// The chosen date is stored before NavigateDownAction runs, so CurrentViewingDate already
        /// holds it when the action is invoked.
        /// </summary>
        private void dv_ViewDateEvent(object sender, DateEventArgs e) {
            this.CurrentViewingDate = e.CurrentViewingDate;
            this.NavigateDownAction.Invoke();
        }
    }
}
