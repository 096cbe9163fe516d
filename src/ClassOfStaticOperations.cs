/*
 * Formats values for display and keeps no state. ConvertingNumber floors a value and, from 10000
 * up, divides it by the matching power of a thousand, rounds to two decimals and appends a letter
 * suffix. ConvertingTimer turns a count of seconds into a minutes-and-seconds string.
 */
using UnityEngine;
using System;
public static  class ClassOfStaticOperations
{
    public static string ConvertingNumber(double valueNum)
    {
        // Flooring first means 9999.9 shows as 9999, and negative values fall into the first
        // branch and print unscaled.
        double valueTextElement = Math.Floor(valueNum);
        string ValueStr=string.Empty;
        // Whole numbers are shown below 10000, so 9999 prints "9999" while 10000 prints "10k".
        if (valueTextElement < 10000)
        {
            ValueStr = valueTextElement.ToString();
        }
        else if (valueTextElement >= 10000 && valueTextElement < 1000000)
        {
            // 25400 / 1000 = 25.4 prints "25.4k", and trailing zeros are dropped, so 25000 prints
            // "25k".
            ValueStr = ((Math.Round((valueTextElement / 1000), 2)).ToString() + "k");
        }
        else if (valueTextElement >= 1000000 && valueTextElement < 1000000000)
        {
            // 1500000 / 1000000 = 1.5 prints "1.5m"; ToString uses the current culture, so the
            // decimal separator may be a comma.
            ValueStr = ((Math.Round((valueTextElement / 1000000), 2)).ToString() + "m");
        }
        else if (valueTextElement >= 1000000000 && valueTextElement < 1000000000000)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000), 2)).ToString() + "b");
        }
        else if (valueTextElement >= 1000000000000 && valueTextElement < 1000000000000000)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000), 2)).ToString() + "t");
        }
        else if (valueTextElement >= 1000000000000000 && valueTextElement < 1000000000000000000)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000), 2)).ToString() + "aa");
        }
        else if (valueTextElement >= 1000000000000000000 && valueTextElement < 1000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000), 2)).ToString() + "bb");
        }
        else if (valueTextElement >= 1000000000000000000000d && valueTextElement < 1000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000d), 2)).ToString() + "cc");
        }
        else if (valueTextElement >= 1000000000000000000000000d && valueTextElement < 1000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000d), 2)).ToString() + "dd");
        }
        else if (valueTextElement >= 1000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000d), 2)).ToString() + "ee");
        }
        else if (valueTextElement >= 1000000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000000d), 2)).ToString() + "ff");
        }
        else if (valueTextElement >= 1000000000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000000000d), 2)).ToString() + "hh");
        }
        else if (valueTextElement >= 1000000000000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000000000000d), 2)).ToString() + "jj");
        }
        else if (valueTextElement >= 1000000000000000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000000000000000d), 2)).ToString() + "nn");
        }
        else if (valueTextElement >= 1000000000000000000000000000000000000000000d && valueTextElement < 1000000000000000000000000000000000000000000000d)
        {
            ValueStr = ((Math.Round((valueTextElement / 1000000000000000000000000000000000000000000d), 2)).ToString() + "uu");
        }
        else
        {
            // Values from 1e45 up, infinity and NaN (which fails every comparison above) all print
            // "**".
            ValueStr = "**";
        }
        return ValueStr;
    }

    public static string ConvertingTimer(float value)
    {
        string TimerText = string.Empty;
        // Minutes are the whole part of value / 60 and seconds are the whole seconds left over, so
        // 125.7 gives "2m5s"; there is no hour unit, so 3725 gives "62m5s".
        if ((int)(value / 60f) > 0)
        {
            TimerText = (int)(value / 60f) + "m" + ((int)value - (int)(value / 60f) * 60 + "s");
        }
        else
        {
            // Under a minute the minute term is zero, so 45.9 gives "45s".
            TimerText = (int)value - (int)(value / 60f) * 60 + "s";
        }
        return TimerText;
    }
}
