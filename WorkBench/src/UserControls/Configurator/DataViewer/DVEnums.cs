namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Where the viewer's samples come from: the connected device (ONLINE) or a data source stored in
    /// the database (OFFLINE). NULL until the user picks one.
    /// </summary>
    public enum DVSourceType { NULL, ONLINE, OFFLINE }

    /// <summary>
    /// The viewer's progress: the first read of a connected device, its processing, display while
    /// older samples wait (PENDING_BACKLOG) or once caught up, the backlog download, and the offline
    /// equivalents.
    /// </summary>
    public enum DVState
    {
        NONE,
        ONLINE_INIT_DL,
        ONLINE_INIT_PROCESSING,
        ONLINE_DISPLAYING_PENDING_BACKLOG,
        ONLINE_DISPLAYING_UPTODATE,
        ONLINE_BACKLOG_DL,
        OFFLINE_PROCESSING,
        OFFLINE_DISPLAYING
    }

    /// <summary>
    /// The views of a section: master graph, tiled channel graphs, distribution and list.
    /// </summary>
    public enum DVGraphType { MAIN, CHAN, DIST, LIST }
}
