/*
 * Tracks where one coordinate of an import/export record comes from: a column of the text, a fixed
 * default value, or nothing. The two setters keep these states exclusive. Each setter first calls
 * Reset, which clears both the column and the default, so assigning one discards the other. An
 * assignment that is not usable (a negative column or a null default) leaves the state Missing.
 */
using System;

using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
    internal class CoordinateDescription : ObjectBase, ICoordinateDescription
    {
        #region Fields
        
        CoordinateDescriptionType _type;
        /// <summary>
        /// -1 means no column; Reset restores it whenever the state leaves Column.
        /// </summary>
        int _coordinate = -1;
        String _default;
        /// <summary>
        /// The code DataImportExport writes into its column layout for this coordinate: the
        /// dimension index for a dimension coordinate, or the Value or Note column code.
        /// </summary>
        int _ieColumnType;
        #endregion

        #region Constructors
        
        public CoordinateDescription(int ieColumnType)
        {
            this._ieColumnType = ieColumnType;
            this._type = CoordinateDescriptionType.Missing;
        }

        public CoordinateDescription(int ieColumnType, int coordinate)
        {
            this._ieColumnType = ieColumnType;
            this._type = CoordinateDescriptionType.Column;
            this._coordinate = coordinate;
        }

        #endregion

        #region Members

        private void Reset(CoordinateDescriptionType type)
        {
            this._coordinate = -1;
            this._default = null;
            this._type = type;
        }
        
        #endregion

        #region ICoordinateDescription Members

        public int Column
        {
            get {
                return _coordinate;
            }
            // Example: setting Column to 3 gives type Column with column 3, while setting it to -1
            // gives Missing and also drops any default value.
            set {
                this.Reset(CoordinateDescriptionType.Column);
                this._coordinate = value;
                if (this._coordinate < 0)
                {
                    this._type = CoordinateDescriptionType.Missing;
                }
            }
        }

        public string DefaultValue
        {
            get {
                return _default;
            }
            set {
                this.Reset(CoordinateDescriptionType.DefaultValue);
                this._default = value;
                if (this._default == null)
                {
                    this._type = CoordinateDescriptionType.Missing;
                }
            }
        }

        public void Clear()
        {
            Reset(CoordinateDescriptionType.Missing);
        }

        public CoordinateDescriptionType Type
        {
            get { return this._type; }
        } 
        #endregion
        
        #region Internal members

        internal int IEColumnType
        {
            get { return _ieColumnType; }
        }
        
        #endregion
    }
}
