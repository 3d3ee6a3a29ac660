namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The sub-tabs of the Remote I/O tab. It stands in WorkBench.UserControls.Configurator, which
    /// every part of MainUC imports.
    /// </summary>
    public enum RemoteIOTab { SETUP, STATUS }
}
