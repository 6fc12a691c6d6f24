// Stand-in for Microsoft Project: the task's custom fields, read by name.
namespace MSProjectStandIn
{
    public partial class PlanTask
    {
        public object Number1 => Custom("Number1");

        public object Number2 => Custom("Number2");

        public object Number3 => Custom("Number3");

        public object Number4 => Custom("Number4");

        public object Number5 => Custom("Number5");

        public object Number6 => Custom("Number6");

        public object Number7 => Custom("Number7");

        public object Number8 => Custom("Number8");

        public object Number9 => Custom("Number9");

        public object Number10 => Custom("Number10");

        public object Number11 => Custom("Number11");

        public object Number12 => Custom("Number12");

        public object Number13 => Custom("Number13");

        public object Number14 => Custom("Number14");

        public object Number15 => Custom("Number15");

        public object Number16 => Custom("Number16");

        public object Number17 => Custom("Number17");

        public object Number18 => Custom("Number18");

        public object Number19 => Custom("Number19");

        public object Number20 => Custom("Number20");

        public object Flag1 => Custom("Flag1");

        public object Flag2 => Custom("Flag2");

        public object Flag3 => Custom("Flag3");

        public object Flag4 => Custom("Flag4");

        public object Flag5 => Custom("Flag5");

        public object Flag6 => Custom("Flag6");

        public object Flag7 => Custom("Flag7");

        public object Flag8 => Custom("Flag8");

        public object Flag9 => Custom("Flag9");

        public object Flag10 => Custom("Flag10");

        public object Flag11 => Custom("Flag11");

        public object Flag12 => Custom("Flag12");

        public object Flag13 => Custom("Flag13");

        public object Flag14 => Custom("Flag14");

        public object Flag15 => Custom("Flag15");

        public object Flag16 => Custom("Flag16");

        public object Flag17 => Custom("Flag17");

        public object Flag18 => Custom("Flag18");

        public object Flag19 => Custom("Flag19");

        public object Flag20 => Custom("Flag20");

        public object Date1 => Custom("Date1");

        public object Date2 => Custom("Date2");

        public object Date3 => Custom("Date3");

        public object Date4 => Custom("Date4");

        public object Date5 => Custom("Date5");

        public object Date6 => Custom("Date6");

        public object Date7 => Custom("Date7");

        public object Date8 => Custom("Date8");

        public object Date9 => Custom("Date9");

        public object Date10 => Custom("Date10");

        public object Duration1 => Custom("Duration1");

        public object Duration2 => Custom("Duration2");

        public object Duration3 => Custom("Duration3");

        public object Duration4 => Custom("Duration4");

        public object Duration5 => Custom("Duration5");

        public object Duration6 => Custom("Duration6");

        public object Duration7 => Custom("Duration7");

        public object Duration8 => Custom("Duration8");

        public object Duration9 => Custom("Duration9");

        public object Duration10 => Custom("Duration10");
    }
}
