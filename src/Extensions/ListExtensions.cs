/*
 * Turns a sequence of objects into a DataTable. CreateDataTableForPropertiesOfType builds one
 * column per readable public property of T, and ToDataTable uses it and then adds one row per item
 * from the same properties.
 */
namespace Core.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;

    public static class ListExtensions
    {
        public static DataTable CreateDataTableForPropertiesOfType<T>()
        {
            var dt = new DataTable();

            var properties = typeof(T).GetProperties();

            foreach (PropertyInfo info in properties)
            {
                Type type = null;

                if (info.PropertyType.IsGenericType)
                {
                    // A generic property type gives its first type argument, so an int? property
                    // becomes an int column and its nulls go in as DBNull.
                    type = info.PropertyType.GetGenericArguments()[0];
                }
                else
                {
                    type = info.PropertyType;
                }

                var column = new DataColumn(info.Name, type);

                // Set-only properties get no column, which matches the CanRead filter that
                // ToDataTable applies.
                if (info.CanRead)
                {
                    dt.Columns.Add(column);
                }
            }

            return dt;
        }

        public static DataTable ToDataTable<T>(this IEnumerable<T> items)
        {
            var tb = CreateDataTableForPropertiesOfType<T>();
            var properties = Array.FindAll(typeof(T).GetProperties(), p => p.CanRead);

            // An empty sequence gives a table with columns and no rows.
            foreach (T item in items)
            {
                DataRow dr = tb.NewRow();

                // Column i is filled from readable property i, the columns' own order; a null is
                // stored as DBNull.
                for (int i = 0; i < tb.Columns.Count; i++)
                {
                    dr[i] = properties[i].GetValue(item, null) ?? DBNull.Value;
                }

                tb.Rows.Add(dr);
            }

            return tb;
        }
    }
}
