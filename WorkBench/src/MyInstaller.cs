namespace WorkBench
{
    /// <summary>
    /// Component the data viewer's designer places on its surface; it does no work at run time.
    /// </summary>
    public class MyInstaller : System.ComponentModel.Component
    {
    }
}
