/*
 * Checks the conversion and parsing rules below publishing: the field mapping converters one value
 * at a time, and the reading of plan rows into SourceTask values. Convert wraps TryConvert into a
 * (success, value) tuple, so each assertion pins both the outcome and the exact boxed type of the
 * result. ReadTasks swaps the rows of the sample plan, reads them through a throwaway server, and
 * returns the parsed tasks. Assertions on durations and work show the working-time units: 480 per
 * day for durations, 60 per hour for work, and 8 hours per day and 5 days per week for duration
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.BL.FieldMappingConverters;
using CalreLio.ProjectPublisher.BL.Helpers;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Tuple equality compares the boxed result with object.Equals, so 3m and 3 (int) differ.
        /// An assertion therefore fails when a converter returns the right number in the wrong
        /// type.
        /// </summary>
        private static (bool, object) Convert(IFieldMappingConverter converter, SourceFieldType type, object value, TargetField target = null)
        {
            var converted = converter.TryConvert(target ?? new TargetField(), new SourceFieldValue { Type = type, Value = value }, out var result);
            return (converted, result);
        }

        private static async System.Threading.Tasks.Task<List<SourceTask>> ReadTasks(params JObject[] rows)
        {
            var plan = TestSupport.SamplePlan();
            plan["tasks"] = new JArray(rows);
            // The server lives only while the plan is read; the tasks are plain objects and
            // outlive it.
            using (var server = TestSupport.StartServer())
            {
                return await TestSupport.Publisher(server, plan, new RecordedProgress()).GetRequiredService<ISourceProjectService>().GetCurrentProjectTasks(default);
            }
        }

        [Fact]
        public void NumberConvertersTakeDurationsWorkNumbersAndText()
        {
            var elapsed = new DurationValue { Hours = 1440, Elapsed = true };
            var dec = new DecimalFieldMappingConverter();
            var integer = new IntegerFieldMappingConverter();

            // 1440 / 480 = 3; the Elapsed flag does not change the division.
            Assert.Equal((true, (object)3m), Convert(dec, SourceFieldType.Duration, elapsed));
            // A plain integer duration is divided the same way: 720 / 480 = 1.5.
            Assert.Equal((true, (object)1.5m), Convert(dec, SourceFieldType.Duration, 720));
            // Work divides by 60: 150.0 gives 2.5.
            Assert.Equal((true, (object)2.5m), Convert(dec, SourceFieldType.Work, 150.0));
            Assert.Equal((true, (object)7m), Convert(dec, SourceFieldType.Number, 7));
            // Decimals are rounded to two places: 1.234 gives 1.23 and 4.567m gives 4.57.
            Assert.Equal((true, (object)1.23m), Convert(dec, SourceFieldType.Number, 1.234));
            Assert.Equal((true, (object)4.57m), Convert(dec, SourceFieldType.Number, 4.567m));
            Assert.Equal((true, (object)12.5m), Convert(dec, SourceFieldType.Text, "12.5"));
            // Text that does not parse as a number fails with a null result.
            Assert.Equal((false, (object)null), Convert(dec, SourceFieldType.Text, "many"));
            Assert.Equal((true, (object)3), Convert(integer, SourceFieldType.Duration, elapsed));
            // The integer converter drops the fraction: 2.5 becomes 2, 9.9 becomes 9 and 4.2m
            // becomes 4.
            Assert.Equal((true, (object)2), Convert(integer, SourceFieldType.Work, 150.0));
            Assert.Equal((true, (object)5), Convert(integer, SourceFieldType.Number, (short)5));
            Assert.Equal((true, (object)9), Convert(integer, SourceFieldType.Number, 9.9));
            Assert.Equal((true, (object)4), Convert(integer, SourceFieldType.Number, 4.2m));
            Assert.Equal((true, (object)42), Convert(integer, SourceFieldType.Text, "42"));
            // Text must be a whole number for the integer converter; "4.2" fails.
            Assert.Equal((false, (object)null), Convert(integer, SourceFieldType.Text, "4.2"));
        }

        [Fact]
        public void DateAndDurationConvertersTakeTypedValuesAndText()
        {
            var date = new DateFieldMappingConverter("Europe/Berlin");
            var universal = new UniversalDateTimeFieldMappingConverter();

            // The converter takes local Berlin time to UTC: 08:00 in July (UTC+2) becomes 06:00.
            // Text in January (UTC+1) drops one hour, 09:30 to 08:30.
            Assert.Equal((true, (object)new DateTime(2026, 7, 1, 6, 0, 0)), Convert(date, SourceFieldType.Date, new DateTime(2026, 7, 1, 8, 0, 0)));
            Assert.Equal((true, (object)new DateTime(2026, 1, 5, 8, 30, 0)), Convert(date, SourceFieldType.Text, "2026-01-05 09:30"));
            // A Date-typed value that is really the string "NA" fails instead of throwing.
            Assert.Equal((false, (object)null), Convert(date, SourceFieldType.Date, "NA"));
            // The universal converter returns a value with Kind Utc.
            Assert.Equal(DateTimeKind.Utc, ((DateTime)Convert(universal, SourceFieldType.Date, new DateTime(2026, 7, 1)).Item2).Kind);
            Assert.Equal((false, (object)null), Convert(universal, SourceFieldType.Text, "NA"));
            // 960 / 480 gives 2 days.
            Assert.Equal((true, (object)2m), Convert(new DurationFieldMappingConverter(), SourceFieldType.Duration, new DurationValue { Hours = 960 }));
            // Duration text is trimmed and matched without regard to case: 2 weeks at 5 days each
            // gives 10.
            Assert.Equal((true, (object)10m), Convert(new DurationFieldMappingConverter(), SourceFieldType.Text, " 2 Wks "));
            Assert.Equal((false, (object)null), Convert(new DurationFieldMappingConverter(), SourceFieldType.Text, "soon"));
            Assert.Equal((true, (object)12m), Convert(new WorkFieldMappingConverter(), SourceFieldType.Work, 720.0));
            // 270 minutes / 60 gives 4.5.
            Assert.Equal((true, (object)4.5m), Convert(new WorkFieldMappingConverter(), SourceFieldType.Text, "270 mins"));
            // The work converter accepts Work and text, and rejects a Number-typed value.
            Assert.Equal((false, (object)null), Convert(new WorkFieldMappingConverter(), SourceFieldType.Number, 3.0));
        }

        [Fact]
        public void TextConvertersKeepOptionsLengthAndTags()
        {
            var choice = new TargetField { Options = new List<string> { "Low", "Medium", "High" } };
            var multiChoice = new TargetField { Options = choice.Options, IsMultichoice = true };
            var text = new TextFieldMappingConverter();

            // Matches follow the option list's order. A single choice keeps the first, Medium,
            // even though High comes first in the text; a multichoice joins all matches with
            // commas.
            Assert.Equal((true, (object)"Medium"), Convert(text, SourceFieldType.Text, "High, Medium", choice));
            Assert.Equal((true, (object)"Medium,High"), Convert(text, SourceFieldType.Text, "High, Medium", multiChoice));
            // Text matching no option fails.
            Assert.Equal((false, (object)null), Convert(text, SourceFieldType.Text, "Urgent", choice));
            Assert.Equal((true, (object)"True"), Convert(text, SourceFieldType.Flag, true));
            // Longer text is cut to 8000 characters.
            Assert.Equal(8000, ((string)Convert(new MultilineTextFieldMappingConverter(), SourceFieldType.TextMultiline, new string('x', 9000)).Item2).Length);
            Assert.Equal(new[] { "#Facilities" }, Convert(new TagsFieldMappingConverter(), SourceFieldType.Text, "Facilities").Item2);
        }

        [Fact]
        public void AssignmentsAreMappedByIdThenEmailThenName()
        {
            var (ann, bob, cy, dee) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            // Ann matches by id. Bob matches only by email, compared without regard to case. Cy
            // matches only by name, also without regard to case. Dee is mapped to Guid.Empty, so
            // Dee gives no assignment.
            var converter = new AssignmentsFieldMappingConverter(new List<ResourceMapping>
            {
                new ResourceMapping { SourceId = ann, SourceName = "Ann", TargetId = Guid.NewGuid() },
                new ResourceMapping { SourceId = Guid.NewGuid(), SourceName = "Robert", SourceEmail = "BOB@example.com", TargetId = Guid.NewGuid() },
                new ResourceMapping { SourceId = Guid.NewGuid(), SourceName = "cy", TargetId = Guid.NewGuid() },
                new ResourceMapping { SourceId = dee, SourceName = "Dee", TargetId = Guid.Empty }
            });
            var resources = new List<SourceResource>
            {
                new SourceResource { Id = ann, Name = "Ann", Units = 50 },
                new SourceResource { Id = bob, Name = "Bob", Email = "bob@example.com" },
                new SourceResource { Id = cy, Name = "Cy" },
                new SourceResource { Id = dee, Name = "Dee" }
            };

            var assignments = (List<AssignmentCreationInformation>)Convert(converter, SourceFieldType.Assignments, resources).Item2;

            Assert.Equal(3, assignments.Count);
            // Source units are kept, so Ann's 50 becomes 50m.
            Assert.Equal(50m, assignments[0].Units);
            // When no resource maps, the result is null rather than an empty list.
            Assert.Null(Convert(converter, SourceFieldType.Assignments, resources.Skip(3).ToList()).Item2);
        }

        [Fact]
        public async Task PredecessorTextGivesTypesAndLagsInDays()
        {
            // Predecessor numbers refer to the plan rows, so 1 is A and 2 is B.
            var tasks = await ReadTasks(
                new JObject { ["name"] = "A", ["duration"] = "1 day" },
                new JObject { ["name"] = "B", ["duration"] = "1 day" },
                new JObject { ["name"] = "C", ["duration"] = "1 day", ["predecessors"] = "1,2SS" },
                new JObject { ["name"] = "D", ["duration"] = "1 day", ["predecessors"] = "1FF+3 days,2SF-2w" },
                new JObject { ["name"] = "E", ["duration"] = "1 day", ["predecessors"] = "1FS+16h,2FS+1mo" });

            // Skip(3) passes over the project summary row and A and B, leaving C, D and E.
            var predecessors = tasks.Skip(3).Select(t => t.PredecessorTasks.Select(p => (p.Name, p.Type, p.Lag))).ToList();

            // A predecessor without a type is FS with a lag of 0.
            Assert.Equal(new[] { ("A", PredecessorType.FS, 0), ("B", PredecessorType.SS, 0) }, predecessors[0]);
            // Lags are whole days: +3 days gives 3, and -2w gives -10 at 5 days per week.
            Assert.Equal(new[] { ("A", PredecessorType.FF, 3), ("B", PredecessorType.SF, -10) }, predecessors[1]);
            // +16h gives 2 at 8 hours per day, and +1mo gives 20 days.
            Assert.Equal(new[] { ("A", PredecessorType.FS, 2), ("B", PredecessorType.FS, 20) }, predecessors[2]);
        }

        [Fact]
        public async Task ElapsedDurationsAreConvertedToWorkingTime()
        {
            var tasks = await ReadTasks(new[] { "3 edays", "2 ewks", "5 ehrs", "1 emon", "4 days" }
                .Select(d => new JObject { ["name"] = d, ["duration"] = d }).ToArray());

            // Skip(1) drops the project summary row.
            var durations = tasks.Skip(1).Select(t => (DurationValue)t.FieldValues.Single(v => v.Name == "Duration").Value).Select(d => (d.Hours, d.Elapsed));

            // Elapsed units become working time but keep the Elapsed flag: 3 edays is 3 × 480 =
            // 1440, 2 ewks is 10 days = 4800, and 1 emon is 20 days = 9600.
            Assert.Equal(new[] { (1440, true), (4800, true), (300, true), (9600, true), (1920, false) }, durations);
        }

        [Fact]
        public async Task InsertedSubprojectTasksAndResourcesAreRead()
        {
            var plan = TestSupport.SamplePlan();
            // The first row names a subproject path, and the subprojects entry with that path
            // supplies the plan inserted at that row.
            plan["tasks"] = new JArray(new JObject { ["name"] = "Fit-out", ["subproject"] = "FitOut.mpp" }, new JObject { ["name"] = "Handover", ["predecessors"] = "1" });
            plan["subprojects"] = new JArray(new JObject
            {
                ["path"] = "FitOut.mpp",
                ["plan"] = new JObject
                {
                    ["name"] = "FitOut.mpp",
                    ["resources"] = new JArray(new JObject { ["name"] = "ANN LEE" }, new JObject { ["name"] = "Cy Electric", ["email"] = "cy@example.com" }),
                    ["tasks"] = new JArray(new JObject { ["name"] = "Wiring", ["outlineLevel"] = 1 }, new JObject { ["name"] = "Sockets", ["outlineLevel"] = 2 })
                }
            });
            List<SourceTask> tasks;
            List<SourceResource> resources;
            using (var server = TestSupport.StartServer())
            {
                var sourceProjects = TestSupport.Publisher(server, plan, new RecordedProgress()).GetRequiredService<ISourceProjectService>();
                tasks = await sourceProjects.GetCurrentProjectTasks(default);
                resources = sourceProjects.GetCurrentProjectResources();
            }

            // The subproject's tasks are inserted right after the row that names it, ahead of
            // Handover.
            Assert.Equal(new[] { "Office Move", "Fit-out", "Wiring", "Sockets", "Handover" }, tasks.Select(t => t.Name));
            // Wiring goes under Fit-out and Sockets under Wiring, while Handover stays under the
            // project summary row.
            Assert.Equal(new Guid?[] { tasks[1].Id, tasks[2].Id, tasks[0].Id }, tasks.Skip(2).Select(t => t.ParentId));
            // "ANN LEE" matches Ann Lee without regard to case, so it is not added twice and keeps
            // the main plan's spelling; Cy Electric is added.
            Assert.Equal(new[] { "Ann Lee", "Bob Stone", "Cy Electric", "Moving Van" }, resources.Select(r => r.Name));
        }

        [Fact]
        public void DurationTextIsWorkingTime()
        {
            var parsed = new[] { "3d", "2 wks", "4.5 hours", "90 mins", "1 mo", "5 days?", "3 edays", "ten days" }
                .Select(text => DataUtils.DurationStringToTimeSpan(text, out var time) ? time.TotalHours : -1);

            // At 8 hours per day, 5 days per week and 20 days per month: 3d is 24, 2 wks is 80 and
            // 1 mo is 160. A trailing '?' is accepted. Elapsed units and words are rejected and
            // give -1.
            Assert.Equal(new[] { 24, 80, 4.5, 1.5, 160, 40, -1, -1 }, parsed);
        }
    }
}
