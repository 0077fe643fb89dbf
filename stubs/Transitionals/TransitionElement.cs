// Stand-in for the Transitionals library, which no package registry serves here.
// It holds only what TimeLineControl uses: a TransitionElement that shows the Content it is given, with no animation.
using System.Windows.Controls;

namespace Transitionals.Controls
{
    public class TransitionElement : ContentControl
    {
    }
}
