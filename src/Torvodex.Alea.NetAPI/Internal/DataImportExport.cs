/*
 * Converts between the cells of one cube and delimited text lines, in both directions. Each cube
 * dimension, plus the value and the note, has a CoordinateDescription saying which text column it
 * occupies or which fixed element it takes. The Valid check turns these into _columnsDescription,
 * an array with one code per text column; Export, Import and SqueezeColumns walk that array, so
 * each of them checks Valid first. Export reads rows from a DataArea limited by the default
 * elements and writes escaped fields. Import splits each line with ReadField, gathers the
 * coordinates, and adds put requests to a batch that is committed whenever it grows past its size
 * limit and once more at the end.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.Specialized;

using Torvodex.Alea.ServerApi;
using Torvodex.Alea.IpoApi;

namespace Torvodex.Alea.NetAPI
{
    internal class DataImportExport : ObjectBase, IDataImportExport
    {
        #region constants

        public const string ValueId = "[Value]";
        public const string NoteId = "[Note]";
        
        #endregion
        
        #region Fields
        /// <summary>
        /// Separates fields on both export and import; it is also what the escape sequence 'd'
        /// stands for.
        /// </summary>
        char _delimiter = '\t'; 
        CultureInfo _cultureInfo;
        /// <summary>
        /// Read only by Import: when true and a culture is set, a value field that does not start
        /// with a double quote is parsed as a number.
        /// </summary>
        bool _quoteValues = true;
        bool _useEscapeSequences = true;
        bool _useMetaData;
        /// <summary>
        /// Written twice to stand for itself; followed by d, n or r it stands for the delimiter, a
        /// newline or a carriage return.
        /// </summary>
        char _escapeCharacter = '^';
        CoordinateDescription[] _dimensionDescriptions;
        /// <summary>
        /// Rebuilt by CreateColumnsArray on each Valid check; entry i holds the code of what text
        /// column i carries, or Ignore.
        /// </summary>
        int[] _columnsDescription;
        CoordinateDescription _valueDescription;
        CoordinateDescription _noteDescription;
        Cube _cube;
        Server _server;
        Store _store;

        #endregion

        #region Public properties

        public char Delimiter {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        public bool QuoteValues {
            get { return _quoteValues; }
            set { _quoteValues = value; }
        }

        public CultureInfo CultureInfo {
            get { return _cultureInfo; }
            set { _cultureInfo = value; }
        }

        public bool UseEscapeSequences {
            get { return _useEscapeSequences; }
            set { _useEscapeSequences = value; }
        }

        public char EscapeCharacter {
            get { return _escapeCharacter; }
            set { _escapeCharacter = value; }
        }

        public bool UseMetaData {
            get { return _useMetaData; }
            set { _useMetaData = value; }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Must run first in every constructor, because the description array is sized from the
        /// cube's dimension count and CoordinatesCount reads that length.
        /// </summary>
        private void SetCube(Cube cube)
        {
            _cube = cube;
            _server = (Server)cube.Server;
            _store = (Store) cube.Store;
            _dimensionDescriptions = new CoordinateDescription[_cube.Dimensions.Count];
        }

        /// <summary>
        /// useOldFormat turns off both quoting and escaping; the other options keep their field
        /// defaults.
        /// </summary>
        private void SetParams(char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData)
        {
            _cultureInfo = cultureInfo;
            _delimiter = delimiter;
            _useMetaData = useMetaData;
            if (useOldFormat)
            {
                this._quoteValues = false;
                this._useEscapeSequences = false;
            }
        }

        /// <summary>
        /// Dimension i gets column code i, and every coordinate starts Missing, so SetColumns
        /// places only the names it is given.
        /// </summary>
        private void SetEmptyCoordinates()
        {
            for (int i = 0; i < this.CoordinatesCount; i++)
            {
                _dimensionDescriptions[i] = new CoordinateDescription(i);
            }
            _valueDescription = new CoordinateDescription((int)IEColumnType.Value);
            _noteDescription = new CoordinateDescription((int)IEColumnType.Note);
        }

        /// <summary>
        /// Default layout puts dimension i in column i and the value in the column after the last
        /// dimension, since i equals CoordinatesCount when the loop ends. Example: a cube with 3
        /// dimensions reads them from columns 0 to 2 and the value from column 3, with no note.
        /// </summary>
        private void SetDefaultCoordinates()
        {
            int i;
            for (i = 0; i < this.CoordinatesCount; i++)
            {
                _dimensionDescriptions[i] = new CoordinateDescription(i, i);
            }
            _valueDescription = new CoordinateDescription((int)IEColumnType.Value, i);
            _noteDescription = new CoordinateDescription((int)IEColumnType.Note);
        }
        
        
        public DataImportExport(Cube cube)
        {
            this.SetCube(cube);
            this.SetDefaultCoordinates();
        }

        /// <summary>
        /// Dimensions not named in fieldsDescription stay Missing, so Valid fails until
        /// SetDefaultElements gives them a value.
        /// </summary>
        public DataImportExport(Cube cube, params string[] fieldsDescription)
        {
            this.SetCube(cube);
            this.SetEmptyCoordinates();
            this.SetColumns(fieldsDescription);
        }

        public DataImportExport(Cube cube, char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData)
        {
            this.SetCube(cube);
            this.SetDefaultCoordinates();
            this.SetParams(delimiter, cultureInfo, useOldFormat, useMetaData);
        }
        
        public DataImportExport(Cube cube, char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData, params string[] fieldsDescription)
        {
            this.SetCube(cube);
            this.SetEmptyCoordinates();
            this.SetColumns(fieldsDescription);
            this.SetParams(delimiter, cultureInfo, useOldFormat, useMetaData);
        }
        
        #endregion

        #region Public Members

        /// <summary>
        /// Each name's position in the array becomes its column, and a null or empty entry leaves
        /// that column unused. Names go through the string indexer, so "[Value]" and "[Note]" match
        /// regardless of case and any other text must be a dimension name. Example: ("Year", "",
        /// "[Value]") puts Year in column 0 and the value in column 2, leaving column 1 ignored.
        /// </summary>
        public void SetColumns(params string[] fieldsDescription)
        {
            if (fieldsDescription == null)
            {
                throw new ArgumentNullException("fieldsDescription");
            }
            for (int i = 0; i < fieldsDescription.Length; i++)
            {
                string desc = fieldsDescription[i];
                if (desc != null && desc.Length > 0)
                {
                    this[desc].Column = i;
                }
            }
        }

        /// <summary>
        /// Needs exactly one entry per dimension; a null or empty entry leaves that dimension
        /// unchanged. A default replaces any column the dimension had, because the DefaultValue
        /// setter resets the description.
        /// </summary>
        public void SetDefaultElements(params string[] elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }
            if (elements.Length != this.CoordinatesCount)
            {
                throw new AleaException("Invalid count of elements");
            }
            for (int i = 0; i < this.CoordinatesCount; i++)
            {
                string elem = elements[i];
                if (elem != null && elem.Length > 0)
                {
                    this[i].DefaultValue = elem;
                }
            }
        }

        /// <summary>
        /// Renumbers the columns so that ignored ones disappear: each used column moves left by the
        /// number of ignored columns before it. Example: a layout of dimension 0, Ignore, dimension
        /// 1, Value becomes columns 0, 1 and 2. The column array itself is rebuilt only at the next
        /// Valid check.
        /// </summary>
        public void SqueezeColumns()
        {
            if (! this.Valid)
            {
                throw new AleaException("Columns description is not valid!");
            }
            int missingCount = 0;
            foreach (int col in this._columnsDescription)
            {
                if (col == (int)IEColumnType.Ignore)
                {
                    missingCount++;
                }
                else
                {
                    // A used entry must point back to a coordinate of type Column; if it does not,
                    // the layout and the descriptions disagree, so an error is thrown instead of
                    // renumbering.
                    if (this[col].Type != CoordinateDescriptionType.Column)
                    {
                        throw new AleaException("Internal Error");
                    }
                    this[col].Column -= missingCount;
                }
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Finds the highest column in use and builds an array one longer than that, with every
        /// entry set to Ignore. It then writes each column-based coordinate's code into its slot.
        /// Returns false when two coordinates claim the same column. With no column-based
        /// coordinate the array is empty.
        /// </summary>
        private bool CreateColumnsArray()
        {
            int lastColumn = -1;
            foreach (CoordinateDescription cd in this.AllCoordinates)
            {
                if (cd.Type == CoordinateDescriptionType.Column && cd.Column > lastColumn)
                {
                    lastColumn = cd.Column;
                }
            }
            int columnsCount = lastColumn + 1;
            // Reallocates only when the size changes; otherwise the existing array is refilled.
            if (this._columnsDescription == null || this._columnsDescription.Length != columnsCount)
            {
                this._columnsDescription = new int[columnsCount];
            }
            for (int i = 0; i < this._columnsDescription.Length; i++)
            {
                this._columnsDescription[i] = (int)IEColumnType.Ignore;
            }
            foreach (CoordinateDescription cd in this.AllCoordinates)
            {
                if (cd.Type == CoordinateDescriptionType.Column)
                {
                    if (this._columnsDescription[cd.Column] != (int)IEColumnType.Ignore)
                    {
                        return false;
                    }
                    this._columnsDescription[cd.Column] = cd.IEColumnType;
                }
            }
            return true;
        }
        
        #endregion

        #region IDataImportExport Members

        /// <summary>
        /// The Value and Note codes are checked before the dimension array, so they select those
        /// two descriptions; any other index goes straight to the dimension array.
        /// </summary>
        public ICoordinateDescription this[int index]
        {
            get {
                if (index == (int)IEColumnType.Value)
                {
                    return _valueDescription;
                }
                if (index == (int)IEColumnType.Note)
                {
                    return _noteDescription;
                }
                return _dimensionDescriptions[index];
            }
        }


        /// <summary>
        /// The comparison ignores case; a name that is neither "[Value]" nor "[Note]" is looked up
        /// through the cube's Dimensions.GetIndex.
        /// </summary>
        public ICoordinateDescription this[string name]
        {
            get {
                if (String.Compare(name, ValueId, true, CultureInfo.CurrentCulture) == 0)
                {
                    return _valueDescription;
                }
                if (String.Compare(name, NoteId, true, CultureInfo.CurrentCulture) == 0)
                {
                    return _noteDescription;
                }
                return _dimensionDescriptions[_cube.Dimensions.GetIndex(name)];
            }
        }

        public int CoordinatesCount
        {
            get {
                return _dimensionDescriptions.Length;
            }
        }

        public IEnumerable<ICoordinateDescription> Coordinates
        {
            get { foreach (CoordinateDescription cd in this._dimensionDescriptions)
            {
                yield return cd;
            } }
        }

        /// <summary>
        /// Yields the dimensions, then the note, then the value; CreateColumnsArray walks this
        /// sequence to cover every coordinate.
        /// </summary>
        internal IEnumerable<CoordinateDescription> AllCoordinates
        {
            get {
                foreach (CoordinateDescription cd in this._dimensionDescriptions)
                {
                    yield return cd;
                }
                yield return _noteDescription;
                yield return _valueDescription;
            }
        }

        public ICoordinateDescription ValueDescription
        {
            get { return this._valueDescription; }
        }
        
        public ICoordinateDescription NoteDescription
        {
            get { return this._noteDescription; }
        }
        
        public ICube Cube
        {
            get { return this._cube; }
        }

        /// <summary>
        /// Needs every dimension to have a column or a default, and forbids a default for the value
        /// or the note. At least one of value and note must sit in a column. Finally
        /// CreateColumnsArray must succeed, which also refreshes _columnsDescription as a side
        /// effect.
        /// </summary>
        public bool Valid
        {
            get {
                foreach (CoordinateDescription cd in this._dimensionDescriptions)
                {
                    if (cd.Type == CoordinateDescriptionType.Missing)
                    {
                        return false;
                    }
                }
                if (this._valueDescription.Type == CoordinateDescriptionType.DefaultValue ||
                    this._noteDescription.Type == CoordinateDescriptionType.DefaultValue)
                {
                    return false;
                }
                if (this._valueDescription.Type == CoordinateDescriptionType.Missing
                    && this._noteDescription.Type == CoordinateDescriptionType.Missing)
                {
                    return false;
                }
                if (!this.CreateColumnsArray())
                {
                    return false;
                }
                return true;
            }
        } 
        #endregion

        public void Export(TextWriter destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            if (! this.Valid)
            {
                throw new AleaException("Columns description is not valid!");
            }
            // Only dimensions with a default value get that element added to the area, and the
            // area is activated after all of them are added.
            using (DataArea DataArea = new DataArea(this._cube))
            {
                DataArea.Parameters.BaseValuesOnly = true;
                DataArea.Parameters.SuppressNullValue = true;
                for (int i = 0; i < this.CoordinatesCount; i++)
                {
                    if (this._dimensionDescriptions[i].Type == CoordinateDescriptionType.DefaultValue)
                    {
                        DataArea[i].Add(this._dimensionDescriptions[i].DefaultValue);
                    }
                }
                DataArea.Activate();
                StringCollection values;
                // In each row returned by ExportData, dimension elements are read by dimension
                // index and the value at position CoordinatesCount; the note is taken from the
                // last entry.
                while ((values = DataArea.ExportData(this)) != null)
                {
                    for (int i = 0; i < _columnsDescription.Length; i++)
                    {
                        // A delimiter comes before every column except the first, so an ignored
                        // column still yields an empty field and the column positions match the
                        // layout.
                        if (i > 0)
                        {
                            destination.Write(this._delimiter);
                        }
                        switch(this._columnsDescription[i])
                        {
                            case (int)IEColumnType.Ignore:
                                break;
                            case (int)IEColumnType.Value:
                                WriteToOtput(destination, values[this.CoordinatesCount]);
                                break;
                            case (int)IEColumnType.Note:
                                WriteToOtput(destination, values[values.Count - 1]);
                                break;
                            default:
                                WriteToOtput(destination,values[this._columnsDescription[i]]);
                                break;
                        }
                    }
                    destination.WriteLine();
                }
            }
        }

        /// <summary>
        /// With escaping on, the delimiter, newline, carriage return and escape character are each
        /// written as two characters. Example with tab and '^': a, tab, b, ^, c is written as
        /// "a^db^^c". With escaping off the text is written unchanged.
        /// </summary>
        private void WriteToOtput(TextWriter destination, string text)
        {
            if (this._useEscapeSequences)
            {
                char c;
                for (int i = 0; i < text.Length; i++)
                {
                    c = text[i];
                    if (c == this._delimiter)
                    {
                        destination.Write(_escapeCharacter);
                        destination.Write('d');
                    }
                    else if (c == '\n')
                    {
                        destination.Write(_escapeCharacter);
                        destination.Write('n');
                    }
                    else if (c == '\r')
                    {
                        destination.Write(_escapeCharacter);
                        destination.Write('r');
                    }
                    else if (c == this._escapeCharacter)
                    {
                        destination.Write(_escapeCharacter);
                        destination.Write(_escapeCharacter);
                    }
                    else
                    {
                        destination.Write(c);
                    }
                }
            }
            else
            {
                destination.Write(text);
            }
        }
        /// <summary>
        /// Inverse of WriteToOtput for the character after an escape; any character other than d, n
        /// or r is kept as it is, which turns a doubled escape character back into one.
        /// </summary>
        private void DecodeEscapeSequence(StringBuilder stringBuilder, char ch)
        {
            switch (ch)
            {
                // first handle escape sequences of single character
                case 'd':
                    stringBuilder.Append(_delimiter);
                    break;
                case 'n':
                    stringBuilder.Append('\n');
                    break;
                case 'r':
                    stringBuilder.Append('\r');
                    break;
                default:
                    stringBuilder.Append(ch);
                    break;

            }
        }


        /// <summary>
        /// Commits the batch; a non-empty error text counts as failure and is written to the log
        /// when one is given.
        /// </summary>
        private static bool SendRequest(BTDataPutValueRequest request, TextWriter errorLog)
        {
            String error;
            request.Commit(false, out error);
            if (error != null && error.Length > 0)
            {
                if (errorLog != null)
                {
                    errorLog.Write(error);
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Reads one field from linePos into the builder, decoding escapes, and leaves linePos just
        /// past the delimiter that ended the field, or past the end of the line. Leading white
        /// space is dropped until the first character that is kept. Trailing white space is
        /// stripped, but never below the length reached at the last decoded escape. Example: "
        /// ab^n  " followed by a delimiter yields "ab" and a newline.
        /// </summary>
        private void ReadField(StringBuilder stringBuilder, string line, ref int linePos)
        {
            stringBuilder.Length = 0;
            bool escaping = false;
            int decodedLength = 0;
            while (linePos < line.Length && line[linePos] != _delimiter)
            {
                char c = line[linePos];
                if (escaping)
                {
                    DecodeEscapeSequence(stringBuilder, c);
                    decodedLength = stringBuilder.Length;
                    escaping = false;
                }
                else if (this._useEscapeSequences && c == this._escapeCharacter)
                {
                    // If the field ends right after an escape character, that character is dropped
                    // and nothing is decoded.
                    escaping = true;
                }
                else
                {
                    if (stringBuilder.Length > 0 || !Char.IsWhiteSpace(c))
                    {
                        stringBuilder.Append(c);
                    }
                }

                linePos++;
            }
            linePos++; // skip the delimiter
            
            // strip trailing white space, if any, but keep what escape sequences decoded
            while (stringBuilder.Length > decodedLength && Char.IsWhiteSpace(stringBuilder[stringBuilder.Length-1]))
            {
                stringBuilder.Length -= 1;
            }
        }

        /// <summary>
        /// Same as the two-argument overload with no error log.
        /// </summary>
        public bool Import(TextReader source)
        {
            return Import(source, null);
        }

        /// <summary>
        /// Returns false if any line failed to parse or be added, or if any commit reported an
        /// error. A failing line is skipped and logged as the line, the delimiter and the message,
        /// and the import continues.
        /// </summary>
        public bool Import(TextReader source, TextWriter errorLog)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (!this.Valid)
            {
                throw new AleaException("Columns description is not valid!");
            }
            bool importSucceeded = true;
            String line;
            // Starts from each dimension's default; dimensions read from columns overwrite their
            // slot on every line, so the array is reused without clearing.
            string[] coords = new string[CoordinatesCount];
            for (int i = 0; i < CoordinatesCount; i++)
            {
                coords[i] = _dimensionDescriptions[i].DefaultValue;
            }
            string noteValue;
            object numericValue;
            StringBuilder stringBuilder = new StringBuilder();
            BTDataPutValueRequest request = new BTDataPutValueRequest(_server, this._cube.Name);
            while ((line = source.ReadLine()) != null)
            {
                if (line.Length == 0)
                {
                    continue;
                }
                int linePos = 0;
                noteValue = null;
                numericValue = null;
                try
                {
                    foreach (int i in this._columnsDescription)
                    {
                        // Skips to just past the next delimiter without decoding the field.
                        if (i == (int)IEColumnType.Ignore)
                        {
                            while (linePos < line.Length && line[linePos] != this._delimiter)
                            {
                                linePos++;
                            }
                            linePos++;
                            continue;
                        }
                        this.ReadField(stringBuilder, line, ref linePos);
                        // An empty field throws only for a non-negative code; for other codes it
                        // is skipped, and the line fails after the loop only if neither value nor
                        // note was read.
                        if (stringBuilder.Length <= 0)
                        {
                            if (i >= 0)
                            {
                                throw new AleaException("Error in input file: Field is empty");
                            }
                            continue;
                        }
                        if (i == (int)IEColumnType.Value)
                        {
                            // Parses a number only when quoting is on, a culture is set and the
                            // field does not start with a double quote; otherwise the text, quotes
                            // included, goes on as a string. Example: with the invariant culture,
                            // 12.5 becomes the double 12.5, while "12.5" in quotes stays text.
                            if (this._quoteValues && this._cultureInfo != null && stringBuilder[0] != '"')
                            {
                                try
                                {
                                    numericValue = Double.Parse(stringBuilder.ToString(), this._cultureInfo);
                                }
                                catch (FormatException e)
                                {
                                    throw new AleaException("Error parsing number", e);
                                }
                            }
                            else
                            {
                                numericValue = stringBuilder.ToString();
                            }
                        }
                        else if (i == (int)IEColumnType.Note)
                        {
                            noteValue = stringBuilder.ToString();
                        }
                        else  // any other column
                        {
                            int len = stringBuilder.Length;
                            // A dimension field wrapped in double quotes loses one quote at each
                            // end, so "Jan" in quotes gives Jan, while a single quote character
                            // alone is kept.
                            if (len >= 2 && stringBuilder[0] == '"' && stringBuilder[len - 1] == '"')
                            {
                                // remove quotes 
                                coords[i] = stringBuilder.ToString(1, len - 2);
                            }
                            else
                            {
                                coords[i] = stringBuilder.ToString();
                            }
                        }
                    }
                    if (numericValue == null && noteValue == null)
                    {
                        throw new AleaException("Error in input file: Field is empty");
                    }
                }
                catch (AleaException e)
                {
                    importSucceeded = false;
                    if (errorLog != null)
                    {
                        errorLog.Write(line);
                        errorLog.Write(this._delimiter);
                        errorLog.WriteLine(e.Message);
                    }
                    continue;
                }

                // The size is checked before adding, so a full batch is committed and replaced
                // before this line's cell goes in.
                if (request.TotalSize > BTDataPutValueRequest.MaxTotalSize)
                {
                    if (! SendRequest(request, errorLog))
                    {
                        importSucceeded = false;
                    }
                    request = new BTDataPutValueRequest(_server, this._cube.Name);
                }
                try
                {
                    // The Value and Note flags are OR-ed onto DoNotConvert according to which
                    // fields the line supplied.
                    BTDataPutValueRequest.AddRequestInputType inputType = BTDataPutValueRequest.AddRequestInputType.DoNotConvert;
                    if (numericValue != null)
                    {
                        inputType = inputType | BTDataPutValueRequest.AddRequestInputType.Value;
                    }
                    if (noteValue != null)
                    {
                        inputType = inputType | BTDataPutValueRequest.AddRequestInputType.Note;
                    }
                    request.AddRequest(numericValue, noteValue, coords, 0L, inputType);
                }
                catch (AleaException e)
                {
                    importSucceeded = false;
                    if (errorLog != null)
                    {
                        errorLog.Write(line);
                        errorLog.Write(this._delimiter);
                        errorLog.WriteLine(e.Message);
                    }
                    continue;
                }
            }
            // send the last portion to the server
            if (!SendRequest(request, errorLog))
            {
                importSucceeded = false;
            }
            return importSucceeded;
        }
    }
}
