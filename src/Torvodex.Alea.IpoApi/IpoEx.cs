/*
 * Wraps the Ipo request sequence on a cursor. Each helper begins a request with CallBegin, sets
 * its parameters, and ends with Call, which turns any non-zero CallEnd code into an AleaException
 * carrying that code. SetCoordinates, SetAttributeAddress and InitCubeFileEncodingParamFlags only
 * begin and fill a request, so the caller adds any values and then finishes with Call. GetElements
 * reads multi-item results page by page through a caller-supplied delegate. The attribute helpers
 * convert between typed values and the string form sent through SValue: dates as yyyyMMdd,
 * logicals as T or F, and numbers with a fixed count of decimals.
 */
namespace Torvodex.Alea.IpoApi
{
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using Torvodex.Alea.NetAPI;
    using Torvodex.Alea.ServerApi;
    using Torvodex.Alea.ErrorCodes;

    
    internal static class IpoEx
    {
        /// <summary>
        /// Issues one page request that starts at the 1-based item index it is given; GetElements
        /// calls it again with the next index until count items have been read.
        /// </summary>
        public delegate void CallMultiRequest(Int32 fromIndex);

        /// <summary>
        /// Callers therefore see either success or an exception, and the server's code is kept in
        /// AleaErrorCode for analysis.
        /// </summary>
        public static void Call(Int32 cursor)
        {
            int returnCode = Ipo.CallEnd(cursor);
            if (returnCode != 0)
            {
                throw new AleaException("Alea error occurred. Analyze error code for details.", returnCode);
            }
        }

        public static void CallSimple(Int32 cursor, UniFunction function)
        {
            Ipo.CallBegin(cursor, function);
            IpoEx.Call(cursor);

        }

        public static void CallId(Int32 cursor, UniFunction function, Int32 id)
        {
            Ipo.CallBegin(cursor, function);
            Ipo.SetId(cursor, id);
            IpoEx.Call(cursor);
        }

        public static void CallName(Int32 cursor, UniFunction function, String name)
        {
            Ipo.CallBegin(cursor, function);
            Ipo.SetName(cursor, name);
            IpoEx.Call(cursor);
        }

        /// <summary>
        /// The checks run before CallBegin, so a failed check leaves no request begun on the
        /// cursor. For example, requieredCount 3 with two elements throws with
        /// MDSVBAERR_WRONG_DIMCOUNT. Elements are sent in the collection's enumeration order.
        /// </summary>
        public static void SetCoordinates(Int32 cursor, UniFunction function, String cubeName, ICollection<String> elements, Int32 requieredCount)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }

            if (requieredCount != elements.Count)
            {
                throw new AleaException("The elements provided to this function do not match the number of dimensions of this cube", (int)VBApiErrorCodes.MDSVBAERR_WRONG_DIMCOUNT) ;
            }

            Ipo.CallBegin(cursor, function);
            Ipo.SetCube(cursor, cubeName);

            foreach (String s in elements)
            {
                Ipo.SetElement(cursor, s);
            }
        }

        public static void CallCoordinates(Int32 cursor, UniFunction function, String cubeName, ICollection<String> elements, Int32 requieredCount)
        {
            IpoEx.SetCoordinates(cursor, function, cubeName, elements, requieredCount);
            IpoEx.Call(cursor);
        }

        public static void CallPutCell(Int32 cursor, UniFunction function, String cubeName, ICollection<String> elements, Int32 requieredCount, Object value)
        {
            IpoEx.SetCoordinates(cursor, function, cubeName, elements, requieredCount);

            String s = value as String;
            if (s != null)
            {
                Ipo.SetSValue(cursor, s);
            }
            else
            {
                Ipo.SetNValue(cursor, Convert.ToDouble(value, CultureInfo.CurrentCulture));
            }

            IpoEx.Call(cursor);
        }

        /// <summary>
        /// A successful call is not enough: if the returned flags carry MDS_ET_NORIGHTS, the method
        /// throws with code 34.
        /// </summary>
        public static void GetElementInfo(Int32 cursor, String dimension, String element)
        {
            Ipo.CallBegin(cursor, UniFunction.GetElementInfo);
            Ipo.SetDimension(cursor, dimension);
            Ipo.SetName(cursor, element);
            IpoEx.Call(cursor);
            //We ask for info, but we need the db, so we need rights to it.
            if ((Ipo.GetFlags(cursor) & ServerConstants.MDS_ET_NORIGHTS) != 0)
            {
                throw new AleaException("You have no rights.", 34);
            }
        }

        /// <summary>
        /// i counts every item returned, including skipped ones, so the next page starts right
        /// after the last item seen. For example, with count 5 and a first page of 3 items, i
        /// becomes 4 and the next request starts at 4. Items flagged MDS_ET_NORIGHTS are left out,
        /// and TrimExcess frees the capacity that count reserved for them.
        /// </summary>
        public static List<IElement> GetElements(Int32 cursor, CallMultiRequest callMultiRequest, Int32 count, Dimension dimension)
        {
            List<IElement> elements = new List<IElement>(count);

            for (Int32 i = 1; i <= count; )
            {
                callMultiRequest(i);

                while (Ipo.GetNextItem(cursor))
                {   //Per Definition the only Eigenschaften returned by getmultipleitems is less than 128
                    if ((Ipo.GetFlags(cursor) & ServerConstants.MDS_ET_NORIGHTS) == 0)
                    {
                        elements.Add(new Element(cursor, dimension));
                    }
                    i++;
                }
            }

            elements.TrimExcess();
            return elements;
        }

        public static List<IElement> GetElementsfromSubset(Int32 cursor, Int32 count, Dimension dimension)
        {
            // The start index is passed as the id of GetMultipleSubsetItems2. The subset must
            // already be built on the cursor, which Dimension.ElementsLoader does with BuildSubset
            // before calling this.
            return IpoEx.GetElements(cursor, delegate(Int32 fromIndex) { IpoEx.CallId(cursor, UniFunction.GetMultipleSubsetItems2, fromIndex); }, count, dimension);
        }

        public static void CallDimensionNameId(Int32 cursor, UniFunction function, String dimension, String name, Int32 id)
        {
            Ipo.CallBegin(cursor, function);
            Ipo.SetDimension(cursor, dimension);
            Ipo.SetName(cursor, name);
            Ipo.SetId(cursor, id);
            IpoEx.Call(cursor);
        }

        public static void CallDimensionElementId(Int32 cursor, UniFunction function, String dimension, String element, Int32 id)
        {
            Ipo.CallBegin(cursor, function);
            Ipo.SetDimension(cursor, dimension);
            Ipo.SetElement(cursor, element);
            Ipo.SetId(cursor, id);
            IpoEx.Call(cursor);
        }
        
        /// <summary>
        /// Addresses one attribute field of an element by element name, the table's dimension name,
        /// the table id and the field name. The request is left open for a value and Call.
        /// </summary>
        public static void SetAttributeAddress(Int32 cursor, UniFunction function, String elementName, IAttributeTableField field)
        {
            Ipo.CallBegin(cursor, function);
            Ipo.SetElement(cursor, elementName);
            Ipo.SetDimension(cursor, field.AttributeTable.Dimension.Name);
            Ipo.SetTableId(cursor, field.AttributeTable.Id);
            Ipo.SetName(cursor, field.Name);

        }

        /// <summary>
        /// Null stays null. An empty string becomes null unless the type is Character, which keeps
        /// it as "". Date must match yyyyMMdd exactly or ParseExact throws. Logical is true only
        /// when the first character is 'T'. Numeric parses with the invariant culture, so "1.5"
        /// gives 1.5.
        /// </summary>
        public static Object GatAttributeValue(Int32 cursor, AttributeTableFieldType type)
        {
            String s = Ipo.GetSValue(cursor);
            if (s == null)
            {
                return null;
            }
            if ((s.Length == 0) && (type != AttributeTableFieldType.Character))
            {
                return null;
            }

            switch (type)
            {
                case AttributeTableFieldType.Date:
                    return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
                case AttributeTableFieldType.Logical:
                    return (s[0] == 'T');
                case AttributeTableFieldType.Numeric:
                    return Double.Parse(s, CultureInfo.InvariantCulture);
            }

            //Character and Text
            return s;
        }


        /// <summary>
        /// Reads input with the current culture but writes it with the invariant culture, which is
        /// the form GatAttributeValue reads back. Numeric uses the format "f" plus Decimals: with
        /// Decimals 2, 3.14159 becomes "3.14". A null value sends a null string.
        /// </summary>
        public static void SetAttributeValue(Int32 cursor, Object value, IAttributeTableField field)
        {
            String s = null;
            if (value != null)
            {
                switch (field.Type)
                {
                    case AttributeTableFieldType.Date:
                        s = Convert.ToDateTime(value, CultureInfo.CurrentCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        break;
                    case AttributeTableFieldType.Logical:
                        s = (Convert.ToBoolean(value, CultureInfo.CurrentCulture) ? "T" : "F");
                        break;
                    case AttributeTableFieldType.Numeric:
                        String format = 'f' + field.Decimals.ToString(CultureInfo.InvariantCulture);
                        s = Convert.ToDouble(value, CultureInfo.CurrentCulture).ToString(format, CultureInfo.InvariantCulture);
                        break;
                    default:
                        s = Convert.ToString(value, CultureInfo.CurrentCulture);
                        break;
                }

            }

            // The width check runs after formatting and before SetSValue. With Witdh 4, "3.14"
            // passes, but "12.50" throws with -38.
            if (s != null && s.Length > field.Witdh)
            {
                throw new AleaException("String is too long.", -38);
            }

            Ipo.SetSValue(cursor, s);
        }
        //NOTE: Currently Flags and parameters are not typed in SSC API
        public static void InitCubeFileEncodingParamFlags(Int32 cursor, UniFunction function, String cubeName, String file, IpoEncoding encoding, UInt32 parameters, Int32 flags)
        {
            // Begins a cube and file request with the encoding, parameters and flags passed
            // through unchanged; the caller finishes it with Call.
            Ipo.CallBegin(cursor, function);
            Ipo.SetCube(cursor, cubeName);
            Ipo.SetFileName(cursor, file);
            Ipo.SetEncoding(cursor, encoding);
            Ipo.SetParam(cursor, parameters);
            Ipo.SetFlags(cursor, flags);
        }
    }
}
