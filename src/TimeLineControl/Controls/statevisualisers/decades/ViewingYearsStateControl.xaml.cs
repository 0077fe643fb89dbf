/*
 * Shows the years of the single decade that contains CurrentViewingDate. ReDraw rebuilds three
 * things from that date: the breadcrumb, a header label giving the first and last year of the
 * decade, and one stretched DecadeView holding the supplied items. Choosing a year stores its date
 * and invokes NavigateDownAction, and the up button invokes NavigateUpAction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class ViewingYearsStateControl : UserControl, IStateControl
    {
        public static readonly DependencyProperty ItemsDataTemplateProperty =            DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(ViewingYearsStateControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public Action NavigateUpAction { get; set; }
        public Action NavigateDownAction { get; set; }
        public DateTime CurrentViewingDate { get; set; }
        public TimeLineControl Parent { private get; set; }

        public ViewingYearsStateControl() {
            InitializeComponent();
        }
        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// A null list leaves everything unchanged. The grid height is set to 50 less than the
        /// control's own Height, so Height must already be set before this call.
        /// </summary>
        public void ReDraw(List<ITimeLineItem> timeLineItems) {
            if (timeLineItems != null) {
                this.CreateBreadCrumb();
                this.grid.Children.Clear();
                this.grid.Height = this.Height - 50;
                // Only the entries at indexes 0 and 9 are read for the label, so the helper's
                // result needs at least ten entries.
                var years = DataHelper.GetDecadesYearsForDecade(this.CurrentViewingDate.Decade());
                this.lblDetails.Content = string.Format("{0} - {1}", years[0], years[9]);

                // The items are passed through as given, without filtering to this decade.
                // ShouldStretchToFit is set here, while the decades view gives each DecadeView a
                // fixed width instead.
                var dv = new DecadeView {
                    DecadeText = this.CurrentViewingDate.Decade(),
                    ShouldStretchToFit = true,
                    ItemsDataTemplate = this.ItemsDataTemplate,
                    Height = this.Height - this.spButtons.Height,
                    TimeLineItems = timeLineItems
                };
                dv.ViewDateEvent += this.dv_ViewDateEvent;
                // Draw waits until the view has loaded so its size is known.
                dv.Loaded += (s, e) => dv.Draw();
                this.grid.Children.Add(dv);
            }
        }
        /// <summary>
        /// The date is stored before the action runs, so it is already current when
        /// NavigateDownAction is invoked.
        /// </summary>
        private void dv_ViewDateEvent(object sender, DateEventArgs e) {
            this.CurrentViewingDate = e.CurrentViewingDate;
            this.NavigateDownAction.Invoke();
        }
        private void NavigateUp_Click(object sender, RoutedEventArgs e) {
            this.NavigateUpAction.Invoke();
        }

        /// <summary>
        /// Replaces any earlier breadcrumb with one built from the current date and the
        /// YearsOfDecade source.
        /// </summary>
        private void CreateBreadCrumb() {
            this.breadCrumbContainer.Children.Clear();
            var breadCrumb = new BreadCrumb() {
                Parent = this.Parent,
                NavigateArgs = new NavigateArgs(this.CurrentViewingDate, NavigatingToSource.YearsOfDecade),
            };
            this.breadCrumbContainer.Children.Add(breadCrumb);
        }
    }
}
