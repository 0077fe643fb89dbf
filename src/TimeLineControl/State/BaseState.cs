/*
 * Base for the timeline's view states: Refresh redraws the visualiser with the subclass's filtered
 * items, so subclasses must set StateVisualiser before it runs.
 */
using System.Collections.Generic;

namespace TimeLineControl
{
    public abstract class BaseState
    {
        public NavigateArgs NavigateTo { get; set; }

        public IStateControl StateVisualiser { get; protected set; }

        public abstract List<ITimeLineItem> TimeLineItems { get; }

        public void Refresh()
        {
            StateVisualiser.ReDraw(TimeLineItems);
        }
    }
}
