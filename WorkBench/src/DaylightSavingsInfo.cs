using System;

namespace WorkBench
{
    /// <summary>
    /// Holds one country's daylight-saving rule as month, weekday, recurrence and minute-of-day for
    /// the switch in and the switch out.
    /// </summary>
    class DaylightSavingsInfo
    {
        public byte startMonth = 0;
        public byte startDayOfTheWeek = 0; //0=sunday, 6=saturday
        public byte startRecurrence = 0; //1=the first X-day-of-week in startMonth, 2=the second X-day-of-week in startMonth, 5=the last X-day-of-week in startMonth
        public UInt16 startTimeInMinutes = 0; //start time in minutes of the day to switch into daylight savings

        public byte endMonth = 0;
        public byte endDayOfTheWeek = 0;
        public byte endRecurrence = 0; //see comment for startRecurrence
        public UInt16 endTimeInMinutes = 0; //start time in minutes of the day to switch out of daylight savings

        public sbyte daylightSavingsOffset = 60; //60 minutes

        public DaylightSavingsInfo(Country country)
        {
            AssignInfo(country);
        }

        void AssignInfo(Country country)
        {
            // A month of 0 means no daylight saving, so resetting both months first leaves any
            // country without a case, such as SA, with no rule.
            startMonth = 0; //0x00=none
            endMonth = 0;
            daylightSavingsOffset = 60; //60 minutes
            switch (country)
            {
                // Southern hemisphere rules start late in the year and end early in the next, so
                // startMonth is greater than endMonth here and for NZ.
                case (Country.AUS):
                    startMonth = 10; //Oct
                    startDayOfTheWeek = 0; //Sunday
                    startRecurrence = 0x01; //First
                    startTimeInMinutes = 120; //2:00
                    endMonth = 4; //Apr
                    endDayOfTheWeek = 0; //Sunday
                    endRecurrence = 0x01; //First
                    // 180 minutes is 3:00, the local clock time of the switch back, one offset
                    // later than the 2:00 start.
                    endTimeInMinutes = 180; //3:00
                    break;
                case (Country.NZ):
                    startMonth = 9; //Sep
                    startDayOfTheWeek = 0; //Sunday
                    startRecurrence = 0x05; //Last
                    startTimeInMinutes = 120; //2:00
                    endMonth = 4; //April
                    endDayOfTheWeek = 0; //Sunday
                    endRecurrence = 0x01; //First
                    endTimeInMinutes = 180; //3:00
                    break;
                case (Country.SA):
                    break;
                case (Country.UK):
                    startMonth = 3; //Mar
                    startDayOfTheWeek = 0; //Sunday
                    startRecurrence = 0x05; //Last
                    startTimeInMinutes = 60; //1:00
                    endMonth = 10; //Oct
                    endDayOfTheWeek = 0; //Sunday
                    endRecurrence = 0x05; //Last
                    endTimeInMinutes = 120; //2:00
                    break;
                case (Country.USA):
                    startMonth = 3; //Mar
                    startDayOfTheWeek = 0; //Sunday
                    startRecurrence = 0x02; //2nd
                    startTimeInMinutes = 120; //2:00
                    endMonth = 11; //Nov
                    endDayOfTheWeek = 0; //Sunday
                    endRecurrence = 0x01; //First
                    endTimeInMinutes = 120; //2:00
                    break;
            }
        }
    }
}
