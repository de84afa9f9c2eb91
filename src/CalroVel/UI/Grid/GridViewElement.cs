namespace CalroVel.UI.Grid
{
    /// <summary>
    /// Base for grid parts, linking each to its owning GridView, which only this assembly sets.
    /// </summary>
    public class GridViewElement
    {
        private GridView gridView;

        public GridView GridView
        {
            get { return this.gridView; }
            internal set { this.gridView = value; }
        }
    }
}
