/*
 * Prepares a manifest post by first checking that the database can be queried and then having
 * WLTNTNLEdi create the consignment manifest file. The order matters: if the test query fails,
 * Execute throws before any file is created.
 */
using System;
using System.Linq;
using WLContext;
using WLEntityModel;
using WLInterfaces;

namespace WLTNTNLModel
{
    public class WLTNTNLPreManifestPost : IWLManifestPostFlow
    {
        #region Dispose

        public void Dispose()
        {
            //nothing needed.
        }

        #endregion

        #region Execute

        public void Execute()
        {
            TestConnectionString();

            WLTNTNLEdi edi = new WLTNTNLEdi();
            edi.CreateConsignmentManifestFile();
        }

        #endregion

        #region Private Methods
        private void TestConnectionString()
        {
            try
            {
                // Queries for one zone row only to see whether the call throws; the result is
                // discarded.
                WLHttpContext.GetOrResolveItem<IWLDataAccess>()
                                .ComplexQuery<TNTZones>(x => x.Zone != string.Empty).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The caught exception is dropped, and a plain Exception with a fixed message is
                // thrown instead.
                throw new Exception("Access to the path is denied");
            }
        }

        #endregion
    }
}
