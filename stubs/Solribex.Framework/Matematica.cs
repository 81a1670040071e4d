// Stand-in for the maker's mathematics library: the dimension and date types that the converters
// and the guide's indicators use.
using System;
using System.Globalization;

namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly struct KilometrePerHour
    {
        public KilometrePerHour(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public override string ToString() => Value.ToString("0.##", CultureInfo.InvariantCulture) + " km/h";
    }
}

namespace Solribex.Mathematics.Model.Dimensions.Length
{
    public readonly struct Kilometre
    {
        public Kilometre(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public override string ToString() => Value.ToString("0.###", CultureInfo.InvariantCulture) + " km";
    }
}

namespace Solribex.Mathematics.Model.TimeDate
{
    public readonly struct Year
    {
        public Year(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }

    /// <summary>
    /// A date and time to the millisecond.
    /// </summary>
    public readonly struct SolribexEpochDateTime
    {
        private readonly DateTime valor;

        public SolribexEpochDateTime(DateTime valor)
        {
            this.valor = valor;
        }

        public int Day => valor.Day;
        public int Month => valor.Month;
        public Year Year => new Year(valor.Year);
        public int Hour => valor.Hour;
        public int Minute => valor.Minute;
        public int Second => valor.Second;
    }

    /// <summary>
    /// A date and time to the whole second.
    /// </summary>
    public readonly struct CoarseSolribexEpochDateTime
    {
        private readonly DateTime valor;

        public CoarseSolribexEpochDateTime(DateTime valor)
        {
            this.valor = valor.AddTicks(-(valor.Ticks % TimeSpan.TicksPerSecond));
        }

        public int Day => valor.Day;
        public int Month => valor.Month;
        public Year Year => new Year(valor.Year);
        public int Hour => valor.Hour;
        public int Minute => valor.Minute;
        public int Second => valor.Second;
    }
}

namespace Solribex.Drawing.Engine.SkiaSharp.Screens.DoublePrecision
{
    /// <summary>
    /// Stand-in for the maker's Skia screen factory, part of the map renderer, which is not
    /// rebuilt here: the container registers it and nothing draws with it.
    /// </summary>
    public class SkiaDoublePrecisionScreenFactory
    {
    }
}
