/*
 * Fetches a dimension's update stamp, data-access cube name and element count from the server
 * once, in the constructor, and serves them unchanged afterwards.
 */
using System.Text;

using Torvodex.Alea.ServerApi;
using Torvodex.Alea.IpoApi;

namespace Torvodex.Alea.NetAPI
{
    internal class DimensionInformation : ObjectBase, IDimensionInformation
    {
        #region Fields
        
        private int _lastUpdate;
        private string _dataAccessCubeName;
        private int _elementsCount;

        #endregion

        #region Constructors
        
        public DimensionInformation(int serverHandle, Dimension dimension)
        {
            // Issues the dimension-info call first; the stamp, the DART name and the element count
            // are then read from the same handle.
            IpoEx.CallName(serverHandle, UniFunction.GetDimensionInfo, dimension.Name);
            _lastUpdate = Ipo.GetStamp(serverHandle);
            _dataAccessCubeName = Ipo.GetDART(serverHandle);
            _elementsCount = Ipo.GetElementsCount(serverHandle);
        }
        
        #endregion

        #region IDimensionInformation Members

        public int ElementsCount
        {
            get { return _elementsCount; }
        }

        public int LastUpdate
        {
            get { return _lastUpdate; }
        }

        public string DataAccessCube
        {
            get { return _dataAccessCubeName; }
        } 
        #endregion

        /// <summary>
        /// Only the update stamp appears, for example LastUpdate=42.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("LastUpdate=");
            sb.Append(_lastUpdate);
            return sb.ToString();
        }
    }
}
