/*
 * Reads and writes CSV files that map local field names to target field labels. LoadFromFile
 * parses every row through FieldMappingMap under the invariant culture. SaveToFile merges the
 * given mappings into what the file already holds and rewrites the whole file. It matches rows by
 * SourceName, ignoring case, so existing rows keep their position and unmatched ones are appended
 * at the end.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class FieldMappingService
    {
        public List<FieldMapping> LoadFromFile(string csvFile)
        {
            // FileShare.ReadWrite lets the file be read even while another process has it open for
            // writing.
            using (var mappingReader = new FileStream(csvFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var streamReader = new StreamReader(mappingReader))
            using (var csv = new CsvReader(streamReader, System.Globalization.CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<FieldMappingMap>();
                // GetRecords is lazy, so ToList reads every row before the readers are disposed at
                // the end of the using blocks.
                return csv.GetRecords<FieldMapping>().ToList();
            }
        }

        public void SaveToFile(List<FieldMapping> fieldMapping, string csvFile)
        {
            List<FieldMapping> currentMappings;

            if (File.Exists(csvFile))
            {
                currentMappings = LoadFromFile(csvFile);
            }
            else
            {
                currentMappings = new List<FieldMapping>();
            }

            List<FieldMapping> missingMappings = new List<FieldMapping>();
            // With a missing or empty file, the incoming list is taken whole, without any
            // duplicate check among its own entries.
            if (currentMappings.Count > 0)
            {
                // Update mappings per field name
                foreach (var map in fieldMapping)
                {
                    // The first case-insensitive match wins; an incoming "cost" updates an
                    // existing "Cost" row rather than adding a new one.
                    var currentValue = currentMappings
                        .FirstOrDefault(s => string.Equals(s.SourceName, map.SourceName,
                            System.StringComparison.OrdinalIgnoreCase));

                    if (currentValue == null)
                    {
                        missingMappings.Add(map);
                    }
                    else
                    {
                        // Only the target values are overwritten; the row keeps the SourceName
                        // spelling already in the file.
                        currentValue.TargetKey = map.TargetKey;
                        currentValue.TargetLabel = map.TargetLabel;
                    }
                }
            }
            else
            {
                missingMappings = fieldMapping;
            }

            currentMappings.AddRange(missingMappings);
            // StreamWriter on a path overwrites the file, so the merged list replaces all previous
            // content.
            using (var writer = new StreamWriter(csvFile))
            using (var csv = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<FieldMappingMap>();
                csv.WriteRecords(currentMappings);
            }
        }
    }

    public class FieldMappingMap : ClassMap<FieldMapping>
    {
        public FieldMappingMap()
        {
            // Only SourceName and TargetLabel have columns, and Optional lets rows without a
            // column load with a default value instead of failing.
            Map(mapping => mapping.SourceName).Index(0).Name("Local Field Name").Optional();

            Map(mapping => mapping.TargetLabel).Index(1).Name("PPM Express Field Label").Optional();
        }
    }
}
