using WLInterfaces;


namespace WLTNTNLModel
{
    /// <summary>
    /// Pre-ship flow step that hands off to WLTNTNLPreShipTask.
    /// </summary>
    public class WLTNTNLPreShip
        : IWLShipFlow
    {
        #region Public Methods

        ///<summary>
        ///Clean up
        ///</summary>
        public void Dispose()
        { }

        ///<summary>
        ///Perform any steps needed before shipment
        ///</summary>
        public void Execute()
        {
            // A fresh task per call, so no state is shared across shipments.
            WLTNTNLPreShipTask task = new WLTNTNLPreShipTask();
            task.ExecutePreshipTask();
        }
        #endregion
    }
}
