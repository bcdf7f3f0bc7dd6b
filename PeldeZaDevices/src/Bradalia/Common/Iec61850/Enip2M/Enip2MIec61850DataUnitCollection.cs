/*
 * Holds at most 100 distinct data units for a dataset and bumps the dataset's configuration
 * revision on each actual insert and remove. JSON uses three string arrays in a fixed order:
 * Normal, Goose and Rcb. Read only queues the Goose and Rcb names, and UpdateReportDataUnits must
 * be called with a library afterwards to turn them into units. That call also drops report units
 * whose Report is null.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Belvovex.Common.Json;
using Bradalia.Common.Iec61850.Cid;
using Belvovex.Common.Extensions;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850DataUnitCollection : Collection<Enip2MIec61850DataUnit>, IJsonSerializable
    {
        /// <summary>
        /// The check is strict, so the 100th item is accepted at Count 99 and the 101st is ignored.
        /// </summary>
        public bool CanAdd { get { return Count < 100; } }

        public Enip2MIec61850Dataset Dataset { get; set; }

        /// <summary>
        /// Names read from JSON that wait for UpdateReportDataUnits; null means nothing is pending.
        /// </summary>
        private string[] queuedGoose;
        private string[] queuedRcb;

        public void UpdateReportDataUnits(Enip2MIec61850DataUnitLibrary library)
        {
            if (queuedGoose != null)
            {
                AddQueued(queuedGoose, library.Gooses);
                queuedGoose = null;
            }

            if (queuedRcb != null)
            {
                AddQueued(queuedRcb, library.Rcbs);
                queuedRcb = null;
            }

            // This runs after the queued adds, so a freshly added unit that has no Report is
            // removed again in the same call.
            RemoveNullReportDataUnits();
        }

        public void RemoveNullReportDataUnits()
        {
            // Removals are collected first because removing inside the foreach would change the
            // collection while it is being enumerated. Each removal then bumps the revision on its
            // own.
            var nullReportDataUnits = new List<Enip2MIec61850DataUnit>();

            foreach (Enip2MIec61850DataUnit item in this)
            {
                var reportDataUnit = item as Enip2MIec61850ReportDataUnit;

                if (reportDataUnit != null && reportDataUnit.Report == null)
                {
                    nullReportDataUnits.Add(item);
                }
            }

            foreach (Enip2MIec61850DataUnit nullReportDataUnit in nullReportDataUnits)
            {
                Remove(nullReportDataUnit);
            }
        }

        protected override void InsertItem(int index, Enip2MIec61850DataUnit item)
        {
            // Full, null or already present items are ignored without an error, and no revision
            // bump happens. Contains uses the items' equality, which is reference equality unless
            // a type overrides Equals.
            if (!CanAdd) return;
            if (item == null || Contains(item)) return;

            base.InsertItem(index, item);
            IncrementConfigurationRevision();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            IncrementConfigurationRevision();
        }

        private void IncrementConfigurationRevision()
        {
            if (Dataset != null)
            {
                Dataset.IncrementConfigurationRevision();
            }
        }

        public void Read(JsonReader reader)
        {
            // The Normal array is read only to move the reader on to Goose; its names are not
            // stored.
            ReadStringArrayProperty(reader, "Normal");

            queuedGoose = ReadStringArrayProperty(reader, "Goose");
            queuedRcb = ReadStringArrayProperty(reader, "Rcb");
        }

        private string[] ReadStringArrayProperty(JsonReader reader, string propertyName)
        {
            var lst = new List<String>();

            reader.ReadPropertyName(propertyName);
            reader.ReadStartArray();

            // An empty array gives an empty, non-null result. The queue is therefore still set,
            // and a later UpdateReportDataUnits simply adds nothing.
            while (reader.NodeType != JsonNodeType.EndArray)
            {
                reader.ReadArrayItemSeparator();

                lst.Add(reader.ReadStringValueDropEnclosingQuotes());
            }

            reader.ReadEndArray();

            return lst.ToArray();
        }

        public void Write(JsonWriter writer)
        {
            writer.WritePropertyName("Normal");
            writer.WriteStartArray();

            foreach (Enip2MIec61850DataUnit item in Items)
            {
                // Goose, Rcb and empty units all derive from Enip2MIec61850ReportDataUnit and are
                // left out here. Plain units and groups are written.
                if (!item.GetType().IsSubclassOf(typeof (Enip2MIec61850ReportDataUnit)))
                {
                    writer.WriteArrayItem(item.Name);
                }
            }

            writer.WriteEndArray();

            writer.WritePropertyName("Goose");
            writer.WriteStartArray();

            foreach (Enip2MIec61850DataUnit item in Items)
            {
                // The type must match exactly, so an Enip2MIec61850EmptyDataUnit appears in none
                // of the three arrays.
                if (item.GetType() == typeof (Enip2MIec61850GooseDataUnit))
                {
                    writer.WriteArrayItem(item.Name);
                }
            }

            writer.WriteEndArray();

            writer.WritePropertyName("Rcb");
            writer.WriteStartArray();

            foreach (Enip2MIec61850DataUnit item in Items)
            {
                if (item.GetType() == typeof (Enip2MIec61850RcbDataUnit))
                {
                    writer.WriteArrayItem(item.Name);
                }
            }

            writer.WriteEndArray();
        }

        private void AddQueued(string[] queued, IList<Enip2MIec61850ReportDataUnit> reportDataUnits)
        {
            foreach (string name in queued)
            {
                // Matching uses each unit's current computed Name. If two units share a name, the
                // first wins, and names with no match are dropped.
                var reportDataUnit = reportDataUnits.FirstOrDefault(x => x.Name == name);

                if (reportDataUnit != null)
                {
                    // Add goes through InsertItem, so the 100-item cap and the duplicate rule
                    // still apply.
                    Add(reportDataUnit);
                }
            }
        }
    }
}
