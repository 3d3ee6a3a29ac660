/*
 * Plain holder that ties a DataLogTypeInfo to the Panel showing it, with a flag saying whether it
 * is a group; the constructor only stores the three values it is given.
 */
using System.Windows.Forms;

using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Additiona lclass for dv settings changes
    /// </summary>
    class DataLogInfoWithGroupFlagAndPnlRef
    {
        #region Members

        public bool isGroup;
        public DataLogTypeInfo dataLogTypeInfo;
        public Panel pnl;

        #endregion

        #region Constructor

        public DataLogInfoWithGroupFlagAndPnlRef(DataLogTypeInfo dataLogTypeInfo, bool isGroup, Panel pnl)
        {
            this.dataLogTypeInfo = dataLogTypeInfo;
            this.isGroup = isGroup;
            this.pnl = pnl;
        }
        #endregion
        
    }
}
