/*
 * Pairs a function name with its argument array, without checking either value.
 */
namespace WorkBench.HTML
{
    public class ScriptExecution
    {
        public string functionName;
        public object[] parameters;

        public ScriptExecution(string functionName, object[] parameters)
        {
            this.functionName = functionName;
            this.parameters = parameters;
        }
    }
}
