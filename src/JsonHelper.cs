/*
 * Converts between objects, JSON text and DataTables. AQFuncEx uses JavaScriptSerializer: ToJson
 * serializes any object, and ToDataTable reads a JSON array into loosely typed objects, which
 * objToDataTable turns into rows. JsonHelper uses DataContractJsonSerializer for typed round trips
 * through UTF-8 bytes.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Script.Serialization;

namespace QuaveNex
{
    /// <summary>
    /// Json转换类
    /// </summary>
    public static class AQFuncEx
    {
        public static string ToJson(this object obj)
        {
            // Works as an extension method, so any object can call obj.ToJson().
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            return jsSerializer.Serialize(obj);
        }

        public static DataTable ToDataTable(string json)
        {
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();

            // The text must be a JSON array. JSON objects inside it come back as string-keyed
            // dictionaries, and the as-cast yields null for any other shape.
            object[] TJA = jsSerializer.Deserialize(json, typeof(object[])) as object[];
            return objToDataTable(TJA);
        }
        public static DataTable objToDataTable(object[] objarray)
        {
            // Columns are first taken from public properties of the array's runtime element type.
            // For a plain object[] that type is object, which has none, so the dictionary keys
            // become the only columns.
            PropertyInfo[] properties = objarray.GetType().GetElementType().GetProperties();

            DataTable dt = new DataTable();

            DataColumn dc = null;

            foreach (PropertyInfo item in properties)
            {
                dc = new DataColumn();
                dc.ColumnName = item.Name;
                dc.DataType = item.PropertyType;
                dt.Columns.Add(dc);
            }
            // JSON 객체(Dictionary)는 키를 컬럼으로 사용
            foreach (object obj in objarray)
            {
                // Every key of every element becomes a column, typed object. For [{"a":1},{"b":2}]
                // the table gets columns a and b, and the first row leaves b empty.
                var dic = obj as IDictionary<string, object>;
                // Elements that are not dictionaries add no columns, but still get a row below.
                if (dic == null) continue;
                foreach (string key in dic.Keys)
                {
                    if (!dt.Columns.Contains(key)) dt.Columns.Add(key, typeof(object));
                }
            }
            if (objarray.Length > 0)
            {
                foreach (object obj in objarray)
                {
                    DataRow dr = dt.NewRow();

                    foreach (PropertyInfo item in properties)
                    {
                        // Copies property values into the columns made from the element type's
                        // properties.
                        dr[item.Name] = item.GetValue(obj, null);
                    }
                    var dic = obj as IDictionary<string, object>;
                    if (dic != null)
                    {
                        // Null JSON values are stored as DBNull, because a DataRow cannot hold a
                        // plain null.
                        foreach (KeyValuePair<string, object> kv in dic) dr[kv.Key] = kv.Value ?? System.DBNull.Value;
                    }

                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }
    }

    /// <summary>
    /// Json操作类 
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 指定对象序列化成json字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string JsonSerializer<T>(T t)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The serializer writes UTF-8 into the memory stream, and the same encoding turns the
            // buffer back into a string.
            ser.WriteObject(ms, t);

            string jsonString = Encoding.UTF8.GetString(ms.ToArray());

            ms.Close();

            return jsonString;
        }
        /// <summary>
        /// 将json字符串转成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T JsonDeserialize<T>(string jsonString)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

            // The input is encoded to UTF-8 first, to match the bytes that JsonSerializer
            // produces.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(jsonString));

            T obj = (T)ser.ReadObject(ms);

            return obj;
        }
    }
}
