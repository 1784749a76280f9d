// Stands in for the core's data layer (ZalsaRen.InterAction.API.Data.*): the adapters 009 reads directly,
// over the tables of InterActionCore.data ([AppDefaults], [BindingConfig]), and the table/field names of
// its SQL.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Data.Adapters;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.Data
{
    public class DataAdapterFactory
    {
        public IApplicationDefaultDataAdapter CreateApplicationDefaultAdapter()
        {
            return new ApplicationDefaultDataAdapter();
        }

        public BindingConfigDataAdapter CreateBindingConfigAdapter()
        {
            return new BindingConfigDataAdapter();
        }

        private class ApplicationDefaultDataAdapter : IApplicationDefaultDataAdapter
        {
            public List<ApplicationDefaultRow> FindBySingleID(int id)
            {
                CoreDataStore.Load();
                string value;
                return CoreDataStore.AppDefaults.TryGetValue(id, out value)
                    ? new List<ApplicationDefaultRow> { new ApplicationDefaultRow { Id = id, Value = value } }
                    : new List<ApplicationDefaultRow>();
            }
        }
    }

    public class BindingConfigDataAdapter
    {
        public BindingConfigDataSet.BindingConfigDataTable SelectAll()
        {
            var table = new BindingConfigDataSet.BindingConfigDataTable();
            table.Rows.AddRange(CoreDataStore.GetSection("BindingConfig").Select(pair => new BindingConfigDataSet.BindingConfigRow { Property = pair.Key, Value = pair.Value }));
            return table;
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.Adapters
{
    public interface IApplicationDefaultDataAdapter
    {
        List<ApplicationDefaultRow> FindBySingleID(int id);
    }

    public class ApplicationDefaultRow
    {
        public int Id { get; set; }

        public string Value { get; set; }
    }
}

namespace ZalsaRen.InterAction.API.Data.DataSets
{
    public class BindingConfigDataSet
    {
        public class BindingConfigDataTable
        {
            public List<BindingConfigRow> Rows { get; } = new List<BindingConfigRow>();
        }

        public class BindingConfigRow
        {
            public string Property { get; set; }

            public string Value { get; set; }
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.Mapping
{
    public enum TableMapping
    {
        Version
    }

    public enum VersionFields
    {
        ObjectName
    }
}
