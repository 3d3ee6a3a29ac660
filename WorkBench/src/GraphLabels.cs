/*
 * Bundles a graph title and x- and y-axis label strings into one mutable object; the constructor
 * stores all three unchanged.
 */
namespace WorkBench
{
    public class GraphLabels
    {
        //MEMBERS
        public string title;
        public string x_axis;
        public string y_axis;

        //CONSTRUCTOR
        public GraphLabels(string title, string x_axis, string y_axis)
        {
            this.title = title;
            this.x_axis = x_axis;
            this.y_axis = y_axis;
        }
    }
}
