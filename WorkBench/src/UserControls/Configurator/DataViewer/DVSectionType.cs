namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// The data viewer's sections: input channels, digital inputs with totalisers, and aux values.
    /// </summary>
    public enum DVSectionType { NULL, CHANNELS, DI_TOT, AUX }
}
