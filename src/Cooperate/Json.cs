/*
 * Converts between JSON text and .NET objects by scanning strings by hand. Parsing starts at the
 * public evalJSON. Its private overload picks the kind of value from the first character and
 * recurses, using GetItems, Cut and Trim to split text and the two index-matching helpers to skip
 * nested brackets and quoted strings; the result is a tree of List<object>, Dictionary<string,
 * object>, numbers, strings and bools. When target types are given, ToCustomObject rebuilds that
 * tree: each dictionary becomes the first type whose public property names cover its keys, and the
 * type list and a parallel list of property names grow as nested property types are met.
 * Serializing has two separate routes: the private toJSON with standard escaping through
 * StringEncode, and the public ToJson overloads for data objects, lists, DataTable, DbDataReader
 * and DataSet, which filter strings through ToJson(string) instead.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Data.Common;

namespace Selnotec.www.Rules.Cooperate
{
    public static class Json
    {
        /// <summary>
        /// parse js Json str to C# type obj
        /// </summary>
        public static object evalJSON(string s, params Type[] types)
        {
            // The text is always parsed to the untyped tree first; types only drive a second pass
            // over that tree.
            object obj = evalJSON(s);
            if (types == null || types.Length == 0) return obj;
            else
            {
                // The type list and the property-name list are parallel, index i of one describing
                // index i of the other, and ToCustomObject appends to both as it finds nested
                // property types, so a growable list is built here rather than using the params
                // array.
                List<Type> typesList = new List<Type>();
                typesList.AddRange(types);
                List<string[]> propertyNames = GetPropertyNames(typesList);
                return ToCustomObject(obj, typesList, propertyNames);
            }
        }
        
        
        /// <summary>
        /// Parses one JSON value recursively: the first non-blank character picks the kind, and
        /// arrays and objects recurse into each item after GetItems splits them at top-level
        /// commas. Both the literal null and blank text give null. Text starting with t or f in
        /// either case goes to bool.Parse, and any other first character raises JsonException.
        /// </summary>
        private static object evalJSON(string s)
        {
            // Items cut out by GetItems keep the spaces around them, so trimming here is what lets
            // "[1, 2]" parse.
            s = s.Trim();
            if (string.IsNullOrEmpty(s)) return null;
            else if (s == "null") return null;
            char c0 = s[0];
            // A leading '.', '-' or digit marks a number; whether a '.' is present decides between
            // double and integer, so "2.0" is a double and "2" an int.
            if (c0 == '.' || c0 == '-' || (c0 >= '0' && c0 <= '9'))
            {
                // InvariantCulture keeps '.' as the decimal separator whatever the thread's
                // culture is.
                if (s.IndexOf('.') > -1)
                    return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                else
                {
                    // Integers try int first and fall back to long on overflow: "3000000000" is
                    // above int.MaxValue (2147483647), so it comes back as a long.
                    try
                    {
                        return int.Parse(s);
                    }
                    catch (System.OverflowException oe)
                    {
                        return long.Parse(s);
                    }
                }
            }
            else if (c0 == '\"')
                return StringDecode(Trim(s, '"', '"'));
            else if (c0 == '[')
            {
                // Arrays lose their outer brackets and each top-level item is parsed on its own;
                // "[]" leaves an empty string, for which GetItems returns no items, giving an
                // empty list.
                s = Trim(s, '[', ']');
                string[] ss = GetItems(s);
                List<object> list = new List<object>();
                foreach (string item in ss)
                    list.Add(evalJSON(item));
                return list;
            }
            else if (c0 == '{')
            {
                // Each member is split at its first ':' by Cut, so the key is the quoted text
                // before it and everything after, colons included, is the value.
                s = Trim(s, '{', '}');
                string[] ss = GetItems(s);
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (string item in ss)
                {
                    string[] unit = Cut(item, ':');
                    // The key keeps any escape sequences as written, since only values go through
                    // StringDecode.
                    string name = Trim(unit[0], '"', '"');
                    object value = evalJSON(unit[1]);
                    // Dictionary.Add throws ArgumentException on a repeated key, so an object with
                    // the same member twice fails to parse.
                    dic.Add(name, value);
                }
                return dic;
            }
            else if (c0.ToString().ToLower() == "t" || c0.ToString().ToLower() == "f")
                return bool.Parse(s);
            else throw new JsonException("错误的JSON表达式, 在字符: " + c0);
        }
        
    
        /// <summary>
        /// convert obj from IList/IDictionary to Object
        /// </summary>
        private static object ToCustomObject(object obj, List<Type> types, List<string[]> propertyNames)
        {
            // Values other than lists and dictionaries (numbers, strings, bools, null, or objects
            // already converted) pass through unchanged.
            object resultObj = obj;
            if (obj is IList)
            {
                // Every list becomes a new List<object>, even when none of its items needs
                // converting.
                List<object> resultList = new List<object>();
                IList list = (IList)obj;
                foreach (object item in list)
                {
                    resultList.Add(ToCustomObject(item, types, propertyNames));
                }
                resultObj = resultList;
            }
            else if (obj is IDictionary)
            {
                IDictionary dic = (IDictionary)obj;
                // Picks the first listed type whose public properties name every key of this
                // dictionary; null means no type fits.
                Type type = GetTypeByDictionary(dic, types, propertyNames);
                if (type == null)
                {
                    // With no matching type the dictionary is copied with its values converted, so
                    // typed objects nested inside an untyped one are still built.
                    Dictionary<string, object> retu = new Dictionary<string, object>();
                    IDictionaryEnumerator d = dic.GetEnumerator();
                    while (d.MoveNext())
                    {
                        string key = (string)d.Key;
                        object value = d.Value;
                        value = ToCustomObject(value, types, propertyNames);
                        retu.Add(key, value);
                    }
                    resultObj = retu;
                }
                else
                {
                    // GetConstructor with an empty type array finds only a public parameterless
                    // constructor; a type without one raises JsonException.
                    ConstructorInfo ci = type.GetConstructor(new Type[0]);
                    if (ci == null) throw new JsonException("类型: " + type.ToString() + " 缺少无参构造函数");
                    object retu = ci.Invoke(null);
                    IDictionaryEnumerator d = dic.GetEnumerator();
                    while (d.MoveNext())
                    {
                        string key = (string)d.Key;
                        object value = d.Value;
                        // GetTypeByDictionary chose this type only because every key is one of its
                        // property names, so each key names a property here.
                        PropertyInfo p = type.GetProperty(key);
                        // The value is converted before assignment, so nested lists and
                        // dictionaries are matched against the same type list.
                        value = ToCustomObject(value, types, propertyNames);
                        // A value that is still a dictionary here matched no known type; if the
                        // property's own type is not yet known, assignment is first tried as is,
                        // which succeeds for properties that accept a dictionary, such as object.
                        if (value is IDictionary && types.IndexOf(p.PropertyType) == -1)
                        {
                            try
                            {
                                p.SetValue(retu, value, null);
                            }
                            catch (System.ArgumentException ae)
                            {
                                // When the property type cannot hold a dictionary, that type and
                                // its property names are added to the shared lists and the value
                                // is converted again, so this dictionary, and any later one with
                                // the same keys, can become that type. A second failure becomes a
                                // JsonException naming both types and the property.
                                List<Type> newTypeList = new List<Type>();
                                newTypeList.Add(p.PropertyType);
                                List<string[]> newPNamesList = GetPropertyNames(newTypeList);
                                types.Add(newTypeList[0]);
                                propertyNames.Add(newPNamesList[0]);
                                value = ToCustomObject(value, types, propertyNames);
                                try
                                {
                                    p.SetValue(retu, value, null);
                                }
                                catch (System.ArgumentException ex)
                                {
                                    string exMsg = string.Format("类型为{0}的对象不能作为类型{1}对象的{2}属性", value.GetType().ToString(), type.ToString(), p.Name);
                                    throw new JsonException(exMsg);
                                }
                            }
                        }
                        else
                        {
                            // A list goes into a new list of the property's item type, its
                            // dictionaries converted to that type as above.
                            if (value is IList && p.PropertyType.IsGenericType && !p.PropertyType.IsInstanceOfType(value))
                            {
                                // The first generic argument is taken as the item type, so a
                                // List<Foo> property gives Foo.
                                Type itemType = p.PropertyType.GetGenericArguments()[0];
                                // Class item types other than string join the candidate types so
                                // that dictionaries in the list can be built as that type; a type
                                // already in the list is not added twice.
                                if (!itemType.IsValueType && itemType != typeof(string) && types.IndexOf(itemType) == -1)
                                {
                                    types.Add(itemType);
                                    propertyNames.Add(GetPropertyNames(new List<Type> { itemType })[0]);
                                }
                                // A list of exactly the item type is built because a List<object>
                                // cannot be assigned to a property typed for specific items.
                                IList typed = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                                // Converting the list again lets its dictionaries match the item
                                // type registered just above; for value-type items
                                // Convert.ChangeType adapts the parsed numbers, so parsed ints 1
                                // and 2 become 1L and 2L in a List<long>.
                                foreach (object item in (IList)ToCustomObject(value, types, propertyNames))
                                    typed.Add(item is IConvertible && itemType.IsValueType ? Convert.ChangeType(item, itemType) : item);
                                value = typed;
                            }
                            p.SetValue(retu, value, null);
                        }
                    }
                    resultObj = retu;
                }
            }
            return resultObj;
        }
 
        /// <summary>
        /// get type's all public properties name
        /// </summary>
        private static List<string[]> GetPropertyNames(List<Type> types)
        {
            // Returns one array of public property names per type, in the order of the input list,
            // which keeps the two lists parallel for GetTypeByDictionary.
            List<string[]> propertyNames = new List<string[]>();
            for (int i = 0; i < types.Count; i++)
            {
                Type t = types[i];
                PropertyInfo[] pis = t.GetProperties();
                string[] names = new string[pis.Length];
                for (int j = 0; j < pis.Length; j++)
                {
                    names[j] = pis[j].Name;
                }
                propertyNames.Add(names);
            }
            return propertyNames;
        }

        /// <summary>
        /// if dic's properties match Type's, then return the type, else return null
        /// </summary>
        private static Type GetTypeByDictionary(IDictionary dic, List<Type> types, List<string[]> propertyNames)
        {
            // The dictionary fits a type when its keys are a subset of that type's property names;
            // properties with no key are left unset. Types are tried in list order and the first
            // fit wins, so with types A(Id, Name, Age) and B(Id, Name), keys Id and Name pick A.
            // An empty dictionary fits the first type listed.
            IEnumerator keyEnumerator = dic.Keys.GetEnumerator();
            int disCount = propertyNames.Count;
            for (int i = 0; i < disCount; i++)
            {
                // A dictionary with more keys than the type has properties cannot be a subset, so
                // the key scan is skipped.
                if (dic.Keys.Count > propertyNames[i].Length) continue;
                bool match = true;
                // The one key enumerator is rewound before each candidate type.
                keyEnumerator.Reset();
                while (keyEnumerator.MoveNext())
                {
                    string keyName = (string)keyEnumerator.Current;
                    if (Array.IndexOf<string>(propertyNames[i], keyName) < 0)
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                {
                    return types[i];
                }
            }
            return null;
        }

        /// <summary>
        /// get json array's child items
        /// </summary>
        private static string[] GetItems(string s)
        {
            // Splits the body of an array or object at its top-level commas. Each opening quote,
            // bracket or brace sends the scan to its matching closer, so commas inside nested
            // values or strings are passed over; tags1 holds each closer at the same index as its
            // opener in tags0.
            char[] tags0 = { ',', '"', '[', '{' };
            char[] tags1 = { ',', '"', ']', '}' };
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(s)) return list.ToArray();
            // preIndex is where the current item starts, and startIndex is where the next search
            // resumes.
            int preIndex = 0;
            int startIndex = 0;
            while (true)
            {
                int index = s.IndexOfAny(tags0, startIndex);
                // After the last comma the rest of the string is the final item; a trailing comma
                // leaves preIndex at the end, so no empty item is added. For 1,[2,3],"a,b" the
                // items are 1, [2,3] and "a,b": the comma at index 4 lies inside the brackets that
                // close at index 6, and the one at 10 lies inside the quotes that close at 12.
                if (index == -1)
                {
                    if (preIndex < s.Length)
                    {
                        list.Add(s.Substring(preIndex));
                    }
                    break;
                }
                char tag = s[index];
                if (tag == ',')
                {
                    string item = s.Substring(preIndex, index - preIndex);
                    list.Add(item);
                    preIndex = index + 1;
                }
                else
                {
                    char tag1 = tags1[Array.IndexOf(tags0, tag)];
                    // Quotes do not nest, so they use the escape-aware quote matcher; brackets and
                    // braces count depth.
                    if (tag == '\"') index = GetIndexOfMatchDoubleQuotationMarks(s, index);
                    else index = GetIndexOfNextMatchTag(s, tag, tag1, index);
                }
                // Resuming one past the closer or comma keeps the scan from reading the same tag
                // twice.
                startIndex = index + 1;
            }
            return list.ToArray();
        }
        
        /// <summary>
        /// cut string into two by firstIndex char
        /// </summary>
        public static string[] Cut(string s, char c)
        {
            // Splits at the first occurrence of c only, so "k":"b:c" cuts into "k" and "b:c" with
            // their quotes. c must occur in s, since an index of -1 makes Substring throw
            // ArgumentOutOfRangeException.
            string[] ss = new string[2];
            int index = s.IndexOf(c);
            ss[0] = s.Substring(0, index);
            ss[1] = s.Substring(index + 1);
            return ss;
        }
        
        /// <summary>
        /// trim the first String by char for left and char for right, charatcter "\"" should pay attention 
        /// </summary>
        public static string Trim(string s, char cL, char cR)
        {
            // Returns what lies between the first cL and the last cR and drops anything outside
            // them: "  [1,2] " with '[' and ']' gives "1,2". A missing delimiter, or a right one
            // before the left, raises JsonException.
            int indexL = s.IndexOf(cL);
            int indexR = s.LastIndexOf(cR);
            if (indexL < 0 || indexR < 0 || indexR < indexL)
            {
                throw new JsonException("非法的字符串");
            }
            return s.Substring(indexL + 1, indexR - indexL - 1);
        }
        
        /// <summary>
        /// return index of last matched doublequotationmarks, the doublequotationmarks at "start" index must be the ignited point
        /// </summary>
        public static int GetIndexOfMatchDoubleQuotationMarks(string s, int start)
        {
            // Starting at an opening quote, finds the next quote not escaped by a backslash. A
            // quote after an even run of backslashes (zero, two, ...) is a real closer, while an
            // odd run means it is escaped: in "a\"b" the quote at index 3 follows one backslash
            // and is skipped, and the one at index 5 is returned.
            int i = start;
            while (i < s.Length)
            {
                i++;
                if (s[i] != '"') continue;
                int spliterCount = 0;
                int j = i;
                while (true)
                {
                    // The backward count stops at the first character that is not a backslash,
                    // which at the latest is the opening quote at start, so j never goes below
                    // start.
                    j--;
                    if (s[j] == '\\') spliterCount++;
                    else
                    {
                        break;
                    }
                }
                if (spliterCount % 2 == 0)
                {
                    break;
                }
            }
            if (!(i < s.Length)) throw new JsonException("没有与位置: " + start + " 处相匹配的双引号");
            return i;
        }

        /// <summary>
        /// return the index of the next matched tag, ignore the doublequotationmarks inner, should use with GetIndexOfMatchDoubleQuotationMarks
        /// </summary>
        public static int GetIndexOfNextMatchTag(string s, char tag0, char tag1, int start)
        {
            // Equal open and close tags could not be told apart when tracking depth, so they are
            // refused.
            if (tag0 == tag1) throw new JsonException("开标记不能与闭合标记相同");
            // The character at start is expected to be tag0, which brings the depth to one; the
            // index where the depth returns to zero is the matching closer. For "[[1],2]" from
            // index 0 the depth goes 1, 2, 1 and reaches 0 at index 6.
            int i = start;
            int preCount = 0;
            if (start < 0 || start >= s.Length) throw new JsonException("索引超出范围");
            char[] tags = { tag0, tag1 };
            do
            {
                if (s[i] == '"')
                { 
                    // Quoted strings are skipped whole, so a bracket inside a string does not
                    // change the depth.
                    i = GetIndexOfMatchDoubleQuotationMarks(s, i);
                }
                else if (s[i] == tag0 )
                {
                    preCount++;
                }
                else if (s[i] == tag1 )
                {
                    preCount--;
                    if (preCount == 0) return i;
                }
                i++;
            } while (i < s.Length);
            // Reaching the end with the depth above zero means the brackets in the text do not
            // balance.
            throw new JsonException("找不到与位置 " + start + " 处的: " + tag0 + " 相匹配的: " + tag1);
        }

        /// <summary>
        /// convert obj to json string
        /// </summary>
        private static string toJSON(object obj, List<object> allObject)
        {
            // Writes JSON with standard escaping. allObject collects every reference already
            // written in this call, so an object met a second time, through a cycle or a shared
            // reference, raises JsonException rather than recursing again.
            if (obj == null) return "null";
            foreach (object item in allObject)
            {
                if (object.ReferenceEquals(obj, item))throw new JsonException("一个对象只能被引用一次");
            }
            allObject.Add(obj);
            StringBuilder sb = new StringBuilder();
            if (obj is IDictionary)
            {
                IDictionary dic = (IDictionary)obj;
                sb.Append("{");
                IDictionaryEnumerator enumerator = dic.GetEnumerator();
                bool first = true;
                while (enumerator.MoveNext())
                {
                    if (!first)
                    {
                        sb.Append(",");
                    }
                    string key = (string)enumerator.Key;
                    object value = enumerator.Value;
                    // Keys are written as given, without StringEncode, and must be strings or the
                    // cast throws.
                    sb.Append("\"" + key + "\":");
                    sb.Append(toJSON(value, allObject));
                    first = false;
                }
                sb.Append("}");
            }
            else if (obj is IList)
            {
                IList list = (IList)obj;
                sb.Append("[");
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(",");
                    sb.Append(toJSON(list[i], allObject));
                }
                sb.Append("]");
            }
            else if (obj is string)
            {
                sb.Append("\"" + StringEncode((string)obj) + "\"");
            }
            else if (obj is Int32 || obj is long || obj is double || obj is float)
            {
                // Only int, long, double and float are written as numbers; other numeric types
                // such as decimal fall through to the value-type error below.
                sb.Append(obj.ToString());
            }
            else if (obj is bool)
            {
                // bool.ToString gives True or False, so it is lowercased to JSON's true and false.
                sb.Append(obj.ToString().ToLower());
            }
            else if (!(obj is System.ValueType))
            {
                // Any other reference type is written as an object of its public properties, each
                // value serialized recursively.
                Type type = obj.GetType();
                PropertyInfo[] pis = type.GetProperties();
                sb.Append("{");
                for (int i = 0; i < pis.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(",");
                    }
                    PropertyInfo pi = pis[i];
                    string key = pi.Name;
                    object value = pi.GetValue(obj, null);
                    sb.Append("\"" + key + "\":");
                    sb.Append(toJSON(value, allObject));
                }
                sb.Append("}");
            }
            else
            {
                // Remaining value types, such as DateTime, decimal, enums and other structs, are
                // rejected.
                throw new JsonException("不支持的数据类型: " + obj.GetType().ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// json encode string
        /// </summary>
        public static string StringEncode(string s)
        {
            // Escapes only what the regex matches: the double quote, the backslash and the control
            // characters 0x00 to 0x1F; every other character, '/' included, is written unchanged.
            s = regStringEncode.Replace(s, new MatchEvaluator(StringEncode_Replace));
            return s;
        }
        private static string StringEncode_Replace(Match match)
        {
            string v = match.Value;
            string r = "";
            switch (v)
            {
                case "\"":
                    return "\\\"";
                case "\b":
                    return "\\b";
                case "\t":
                    return "\\t";
                case "\n":
                    return "\\n";
                case "\f":
                    return "\\f";
                case "\r":
                    return "\\r";
                case "\\":
                    return "\\\\";
            }
            int n = (int)v[0];
            r = n.ToString("x");
            while (r.Length < 4) r = "0" + r;
            r = "\\u" + r;
            return r;
        }
        /// <summary>
        /// json decode string
        /// </summary>
        public static string StringDecode(string s)
        {
            s = regStringDecode.Replace(s, new MatchEvaluator(StringDecode_Replace));
            return s;
        }
        private static string StringDecode_Replace(Match match)
        {
            string v = match.Value;
            string r = "";
            switch (v)
            {
                case "\\\"":
                    return "\"";
                case "\\b":
                    return "\b";
                case "\\t":
                    return "\t";
                case "\\n":
                    return "\n";
                case "\\f":
                    return "\f";
                case "\\r":
                    return "\r";
                case "\\\\":
                    return "\\";
                case "\\/":
                    return "/";
            }
            r = v.Substring(2);
            r = ((char)(int.Parse(r, System.Globalization.NumberStyles.HexNumber))) + "";
            return r;
        }

        /// <summary>
        /// Both patterns are compiled once and shared by all calls.
        /// </summary>
        private static Regex regStringEncode = new Regex(@"[""\x00-\x1f\\]", RegexOptions.Compiled);
        private static Regex regStringDecode = new Regex(@"\\[\\/btfnr""]|\\u[0-9a-fA-F]{4}", RegexOptions.Compiled);

    


        #region 重载方法

        /// <summary>
        /// 数据对象转成Json格式
        /// </summary>
        /// <param name="jsonObject">数据对象</param>
        /// <returns></returns>
        public static string ToJson(object jsonObject)
        {
            // Writes the object's public properties as members. Dates, Guids and TimeSpans become
            // their single-quoted ToString text, and strings are filtered through ToJson(string)
            // and single-quoted. Other enumerables become arrays, and everything else is its
            // filtered ToString text unquoted, or null. Each member ends with a comma, and
            // DeleteLast removes the last one.
            string jsonString = "{";
            PropertyInfo[] propertyArray = jsonObject.GetType().GetProperties();
            for (int i = 0; i < propertyArray.Length; i++)
            {
                // An indexer (such as a string's Chars) has no single value to write.
                if (propertyArray[i].GetIndexParameters().Length > 0) continue;
                MethodInfo go = propertyArray[i].GetGetMethod();
                object objectValue = go.Invoke(jsonObject, null);
                string value = string.Empty;
                if (objectValue is DateTime || objectValue is Guid || objectValue is TimeSpan)
                {
                    value = "'" + objectValue.ToString() + "'";
                }
                else if (objectValue is string)
                {
                    value = "'" + ToJson(objectValue.ToString()) + "'";
                }
                else if (objectValue is IEnumerable)
                {
                    value = ToJson((IEnumerable)objectValue);
                }
                else
                {
                    // A null of any type ends up here, since null passes none of the is tests
                    // above, and is written as null.
                    value = objectValue == null ? "null" : ToJson(objectValue.ToString());
                }
                jsonString += "\"" + ToJson(propertyArray[i].Name) + "\":" + value + ",";
            }
            // With no properties the string is just "{", which DeleteLast leaves alone, so the
            // result is "{}".
            return DeleteLast(jsonString) + "}";
        }

        /// <summary>
        /// 数据列表转成Json格式
        /// </summary>
        /// <param name="array">数据列表</param>
        /// <returns></returns>
        public static string ToJson(IEnumerable array)
        {
            // Empty input gives "[]" the same way, since DeleteLast keeps a lone "[".
            string jsonString = "[";
            foreach (object item in array)
            {
                // Each item is treated as a data object and serialized through its properties; a
                // string item is written as a string property is.
                jsonString = jsonString + (item is string ? "'" + ToJson((string)item) + "'" : ToJson(item)) + ",";
            }
            return DeleteLast(jsonString) + "]";
        }

        /// <summary>
        /// 字符串列表转成Json格式
        /// </summary>
        /// <param name="array">列表</param>
        /// <returns></returns>
        public static string ToArrayString(IEnumerable array)
        {
            // Each item's ToString is filtered but not quoted, so the elements appear as bare text
            // between the commas.
            string jsonString = "[";
            foreach (object item in array)
            {
                jsonString = jsonString + ToJson(item.ToString()) + ",";
            }
            return DeleteLast(jsonString) + "]";
        }

        /// <summary>
        /// 删除最后一个字符
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        private static string DeleteLast(string str)
        {
            // Keeping a one-character string intact is what lets empty collections close as "{}"
            // or "[]" rather than losing the opening bracket.
            if (str.Length > 1)
            {
                return str.Substring(0, str.Length - 1);
            }
            return str;
        }
        /// <summary>
        /// DataTable转为Json
        /// </summary>
        /// <param name="table">table</param>
        /// <returns></returns>
        public static string ToJson(DataTable table)
        {
            // Writes one object per row, keyed by column name, with the same trailing-comma
            // removal at row and table level; an empty table gives "[]".
            string jsonString = "[";
            DataRowCollection drc = table.Rows;
            for (int i = 0; i < drc.Count; i++)
            {
                jsonString += "{";
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    string strKey = table.Columns[j].ColumnName;
                    // DBNull.ToString is empty, so a null cell becomes "" for strings and dates,
                    // and null for other types.
                    string strValue = drc[i][j].ToString();
                    Type type = table.Columns[j].DataType;
                    jsonString = jsonString + "\"" + ToJson(strKey) + "\":";
                    // Date and string columns are written as double-quoted filtered text, and the
                    // cell's ToString decides the date's format.
                    if (type == typeof(DateTime) || type == typeof(string))
                    {
                        jsonString += "\"" + ToJson(strValue) + "\",";
                    }
                    else
                    {
                        // Other columns are written unquoted: null for DBNull, a lowercased bool
                        // such as true, or the filtered ToString of the value, e.g. 42.
                        jsonString += (drc[i].IsNull(j) ? "null" : ToJson(type == typeof(bool) ? strValue.ToLower() : strValue)) + ",";
                    }
                }
                jsonString = DeleteLast(jsonString) + "},";
            }
            return DeleteLast(jsonString) + "]";
        }

        /// <summary>
        /// Uses the same layout as the DataTable overload, reading rows from the reader's current
        /// position to the end.
        /// </summary>
        public static string ToJson(DbDataReader dataReader)
        {
            string jsonString = "[";
            while (dataReader.Read())
            {
                jsonString += "{";
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    string strKey = dataReader.GetName(i);
                    string strValue = dataReader[i].ToString();
                    Type type = dataReader.GetFieldType(i);
                    jsonString = jsonString + "\"" + ToJson(strKey) + "\":";
                    if (type == typeof(DateTime) || type == typeof(string))
                    {
                        jsonString += "\"" + ToJson(strValue) + "\",";
                    }
                    else
                    {
                        jsonString += (dataReader.IsDBNull(i) ? "null" : ToJson(type == typeof(bool) ? strValue.ToLower() : strValue)) + ",";
                    }
                }
                jsonString = DeleteLast(jsonString) + "},";
            }
            // The reader is closed once every row is written, so this call uses it up.
            dataReader.Close();
            return DeleteLast(jsonString) + "]";
        }
        /// <summary>
        /// DataSet转换为Json
        /// </summary>
        /// <param name="dataSet">DataSet</param>
        /// <returns></returns>
        public static string ToJson(DataSet dataSet)
        {
            // Each table becomes a member named after the table and holds that table's row array;
            // a set with no tables gives "{}".
            string jsonString = "{";
            foreach (DataTable table in dataSet.Tables)
            {
                jsonString = jsonString + "\"" + ToJson(table.TableName) + "\":" + ToJson(table) + ",";
            }
            return jsonString = DeleteLast(jsonString) + "}";
        }
        /// <summary>
        /// 过滤特殊字符
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>json字符串</returns>
        public static string ToJson(string value)
        {
            // Null and empty both give an empty string, so a caller that adds quotes around the
            // result writes ''.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else
            {
                string str = value;
                // JSON punctuation is replaced with full-width lookalikes rather than escaped, so
                // the text cannot break the structure: "a,b" becomes "a，b". Newlines become <br/>
                // and carriage returns are dropped.
                str = str.Replace("{", "｛").Replace("}", "｝").Replace(",", "，").Replace("[", "【").Replace("]", "】").Replace(";", "；").Replace("\n", "<br/>").Replace("\r", "");
                str = str.Replace("\t", "   ");
                // Backslashes are doubled before the quote escapes below are added; in the reverse
                // order the backslashes those steps insert would be doubled too.
                str = str.Replace(@"\", @"\\");// 将 \ 替换成 \\
                str = str.Replace("'", @"\u0027");// 将 ' 替换成 \u0027
                str = str.Replace("\"", "\\\"");// 将 " 替换成 \"
                return str;
            }
        }
        #endregion
    }
}
