using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

namespace Common
{
    /// <summary>
    /// A big amount of money. MoneyList holds it in groups of three digits, the lowest group
    /// first: thousandths, then whole units, then one group a unit letter (its char code minus 64,
    /// '@' or empty for none).
    /// </summary>
    [Serializable]
    public class MoneyTool
    {
        public List<int> MoneyList = new List<int>();

        public MoneyTool(string num, string unit)
        {
            Jia(num, unit);
        }

        public MoneyTool(int[] list)
        {
            MoneyList.AddRange(list);
        }

        public void Jia(string num, string unit)
        {
            SetValue(GetValue() + ToValue(num, unit));
        }

        public void Jian(string num, string unit)
        {
            BigInteger value = GetValue() - ToValue(num, unit);
            SetValue(value < 0 ? BigInteger.Zero : value);
        }

        /// <summary>
        /// The text form GameGlobal's number helpers parse: three decimals and the letter of the
        /// highest group, no letter under 1000.
        /// </summary>
        public string GetMoney()
        {
            int top = MoneyList.Count - 1;
            while (top > 1 && MoneyList[top] == 0) top--;
            if (top <= 1)
                return ((decimal)GetValue() / 1000m).ToString("f3", CultureInfo.InvariantCulture);
            return MoneyList[top] + "." + MoneyList[top - 1].ToString("D3") + char.ConvertFromUtf32(63 + top);
        }

        private static BigInteger ToValue(string num, string unit)
        {
            int group = string.IsNullOrEmpty(unit) ? 0 : Math.Max(char.ConvertToUtf32(unit, 0) - 64, 0);
            decimal mantissa = decimal.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
            return new BigInteger(mantissa * 1000m) * BigInteger.Pow(1000, group);
        }

        private BigInteger GetValue()
        {
            BigInteger value = BigInteger.Zero;
            for (int i = MoneyList.Count - 1; i >= 0; i--)
                value = value * 1000 + MoneyList[i];
            return value;
        }

        private void SetValue(BigInteger value)
        {
            MoneyList.Clear();
            do
            {
                MoneyList.Add((int)(value % 1000));
                value /= 1000;
            } while (value > 0);
        }
    }
}
