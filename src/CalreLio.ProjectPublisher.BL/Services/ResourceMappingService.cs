/*
 * Reads and writes CSV files that pair local resources with target resources by name and email, in
 * four fixed columns. SaveToFile loads the existing file if there is one. It updates rows whose
 * name and email both match an incoming mapping (ignoring case), appends the rest, sorts all rows
 * by local name and rewrites the file. Unlike field mappings, every column is required and the
 * output is sorted.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class ResourceMappingService
    {
        public List<ResourceMapping> LoadFromFile(string csvFile)
        {
            // FileShare.ReadWrite allows reading while another process holds the file open for
            // writing.
            using (var mappingReader = new FileStream(csvFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var streamReader = new StreamReader(mappingReader))
            using (var csv = new CsvReader(streamReader, System.Globalization.CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<ResourceMappingMap>();
                // ToList materialises the lazy record sequence before the readers are disposed.
                return csv.GetRecords<ResourceMapping>().ToList();
            }
        }

        public void SaveToFile(List<ResourceMapping> resourceMapping, string csvFile)
        {
            List<ResourceMapping> currentMappings;

            if (File.Exists(csvFile))
            {
                currentMappings = LoadFromFile(csvFile);
            }
            else
            {
                currentMappings = new List<ResourceMapping>();
            }

            List<ResourceMapping> missingMappings = new List<ResourceMapping>();
            if (currentMappings.Count > 0)
            {
                // Update mappings per resource name
                foreach (var map in resourceMapping)
                {
                    // Both keys must match: "Tester" and "TESTER" with the same email match, but
                    // the same name with a different email adds a new row.
                    var currentValue = currentMappings
                        .FirstOrDefault(s => string.Equals(s.SourceName, map.SourceName,
                                                 System.StringComparison.OrdinalIgnoreCase) &&
                                             string.Equals(s.SourceEmail, map.SourceEmail,
                                                 System.StringComparison.OrdinalIgnoreCase));
                    if (currentValue == null)
                    {
                        missingMappings.Add(map);
                    }
                    else
                    {
                        // Only the target side is overwritten; the local name and email keep the
                        // spelling already in the file.
                        currentValue.TargetName = map.TargetName;
                        currentValue.TargetEmail = map.TargetEmail;
                    }
                }
            }
            else
            {
                // With a missing or empty file, the caller's list is written as given, duplicates
                // included.
                missingMappings = resourceMapping;
            }

            currentMappings.AddRange(missingMappings);
            // OrderBy uses the default, culture-sensitive string comparer and is stable, so rows
            // with equal names keep their earlier relative order.
            currentMappings = currentMappings.OrderBy(x => x.SourceName).ToList();
            // Opening a StreamWriter on the path overwrites the previous file.
            using (var writer = new StreamWriter(csvFile))
            using (var csv = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<ResourceMappingMap>();
                csv.WriteRecords(currentMappings);
            }
        }
    }

    public class ResourceMappingMap : ClassMap<ResourceMapping>
    {
        public ResourceMappingMap()
        {
            // None of the columns is Optional, so reading a file without one of these columns
            // throws instead of loading defaults.
            Map(mapping => mapping.SourceName).Index(0).Name("Local Resource Name");

            Map(mapping => mapping.SourceEmail).Index(1).Name("Local Resource Email");

            Map(mapping => mapping.TargetName).Index(2).Name("PPM Express Resource Name");

            Map(mapping => mapping.TargetEmail).Index(3).Name("PPM Express Resource Email");
        }
    }
}
