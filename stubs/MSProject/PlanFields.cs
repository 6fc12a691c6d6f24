// Stand-in for Microsoft Project: the task fields it knows, by name and PjField constant.
using System.Collections.Generic;
using System.Linq;

namespace MSProjectStandIn
{
    public static class PlanFields
    {
        private static readonly (string Prefix, int[] Ids)[] _customFields =
        {
            ("Text", new[] { 188743731, 188743734, 188743737, 188743740, 188743743, 188743746, 188743747, 188743748, 188743749, 188743750, 188743997, 188743998, 188743999, 188744000, 188744001, 188744002, 188744003, 188744004, 188744005, 188744006, 188744007, 188744008, 188744009, 188744010, 188744011, 188744012, 188744013, 188744014, 188744015, 188744016 }),
            ("Number", new[] { 188743767, 188743768, 188743769, 188743770, 188743771, 188743982, 188743983, 188743984, 188743985, 188743986, 188743987, 188743988, 188743989, 188743990, 188743991, 188743992, 188743993, 188743994, 188743995, 188743996 }),
            ("Flag", new[] { 188743752, 188743753, 188743754, 188743755, 188743756, 188743757, 188743758, 188743759, 188743760, 188743761, 188743972, 188743973, 188743974, 188743975, 188743976, 188743977, 188743978, 188743979, 188743980, 188743981 }),
            ("Date", new[] { 188743945, 188743946, 188743947, 188743948, 188743949, 188743950, 188743951, 188743952, 188743953, 188743954 }),
            ("Duration", new[] { 188743783, 188743784, 188743785, 188743955, 188743956, 188743957, 188743958, 188743959, 188743960, 188743961 })
        };

        /// <summary>
        /// Only these names and the listed custom fields resolve here; the real PjField enumeration
        /// has many more task fields, such as cost fields, which this stub cannot name or look up.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, int> IdByName = new Dictionary<string, int>
        {
            ["Name"] = 188743694,
            ["Notes"] = 188743695,
            ["WBS"] = 188743696,
            ["Start"] = 188743715,
            ["Finish"] = 188743716,
            ["Duration"] = 188743709,
            ["% Complete"] = 188743712,
            ["Work"] = 188743680,
            ["Actual Work"] = 188743682,
            ["Remaining Work"] = 188743684,
            ["Resource Names"] = 188743729,
            ["Milestone"] = 188743704,
            ["Predecessors"] = 188743727,
            ["Baseline Start"] = 188743723,
            ["Baseline Finish"] = 188743724,
            ["Baseline Duration"] = 188743707,
            ["Baseline Work"] = 188743681
        }.Concat(_customFields.SelectMany(f => f.Ids.Select((id, i) => new KeyValuePair<string, int>(f.Prefix + (i + 1), id))))
            .ToDictionary(f => f.Key, f => f.Value);

        public static readonly IReadOnlyDictionary<int, string> NameById = IdByName.ToDictionary(f => f.Value, f => f.Key);
    }
}
