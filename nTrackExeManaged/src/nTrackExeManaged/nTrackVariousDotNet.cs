using System;
using System.Collections;
using nTrackDotNet;

namespace nTrackExeManaged
{
	class TimePos : ITimePos, IDisposable
	{
		unsafe TimeUnit *timeUnit;
		ITimeMode currentTimeMode;

		/// <summary>
		/// Parsing is delegated to the current mode; a null timeMode throws NullReferenceException.
		/// </summary>
		public virtual void SetFromString(string s)
		{
			currentTimeMode.SetFromString(this, s);
		}

		public virtual System.Collections.ArrayList GetTimeModes()
		{
			return nTrackExeManaged.TimeMode.GetModes();
		}

		public virtual ITimeMode timeMode
		{
			get { return this.currentTimeMode; }
			set { this.currentTimeMode = value; }
		}

		public unsafe TimeUnit *GetTimeUnit()
		{
			return timeUnit;
		}

		public unsafe void SetTimeUnit(TimeUnit *s)
		{
			this.timeUnit = s;
		}

		private unsafe void Destroy()
		{
			Module1.delete(timeUnit);
		}

		/// <summary>
		/// Frees the native time unit and clears the pointer, so a second Dispose frees nothing.
		/// </summary>
		protected virtual unsafe void Dispose(Boolean a)
		{
			if (a)
			{
				Module1.delete(timeUnit);
				timeUnit = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	};

	partial class TimeMode : ITimeMode
	{
		/// <summary>
		/// Shared list returned by every GetModes call; it stays null until the context starts and fills it.
		/// </summary>
		public static System.Collections.ArrayList theArray;

		String theName;
        private CSamplesTime.csamples_out_type outType;

		public TimeMode(String s, CSamplesTime.csamples_out_type o)
		{
            this.theName = s;
            this.outType = o;
		}

		public virtual String name
		{
			get
			{
                return this.theName;
			}
		}

		/// <summary>
		/// Base modes show their name; custom mode overrides this with a frame-rate label.
		/// </summary>
		public virtual String text
		{
			get
			{
                return this.theName;
			}
		}

		public override String ToString()
		{
            return this.theName;
		}

		public static System.Collections.ArrayList GetModes()
		{
			return TimeMode.theArray;
		}

		public virtual int customFps
		{
			get { return 0; }
			set
			{
			}
		}

        /// <summary>
        /// Parses the text in this mode's out type and gives the position a new time unit of
        /// those samples, freeing the old one.
        /// </summary>
        public virtual unsafe void SetFromString(ITimePos pos, String str)
        {
            nTrackExeManaged.TimePos nTPos = (nTrackExeManaged.TimePos)pos;
            CSamplesTime samplesTime;
            Module1.ConstructSamplesTime(&samplesTime);
            long samples;
            IntPtr text = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(str);
            try
            {
                Module1.SetSamplesTimeFormat(&samplesTime, this.outType, this.customFps);
                samples = Module1.ParseSamplesTime(&samplesTime, (sbyte*)text);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(text);
                Module1.DestroySamplesTime(&samplesTime);
            }
            Module1.delete(nTPos.GetTimeUnit());
            nTPos.SetTimeUnit(Module1.ConstructTimeUnit((TimeUnit*)Module1.@new((uint)sizeof(TimeUnit)), samples));
        }

        /// <summary>
        /// Fills the shared list with one mode of each class: samples, MBT and frames.
        /// </summary>
        public static void FillModes()
        {
            theArray = new ArrayList();
            theArray.Add(new TimeMode("Samples", CSamplesTime.csamples_out_type.samples));
            theArray.Add(new TimeModeMBT("MBT", CSamplesTime.csamples_out_type.mbt));
            theArray.Add(new TimeModeCustom("Frames", CSamplesTime.csamples_out_type.frames));
        }

        public CSamplesTime.csamples_out_type GetOutType()
        {
            return this.outType;
        }
	};

	class TimeModeCustom : TimeMode
	{
		/// <summary>
		/// Static, so the custom rate is shared by every TimeModeCustom instance, with a default of
		/// 1000.
		/// </summary>
		private static int theCustomFps = 1000;

		private static bool everSet = false;

		public TimeModeCustom(String str, CSamplesTime.csamples_out_type o) : base(str, o)
		{
		}

		public override int customFps
		{
            get
            {
				return theCustomFps;
            }
            set
            {
				theCustomFps = value;
				everSet = true;
            }
		}

		/// <summary>
		/// Shows the mode name until a rate has been assigned once, then e.g. 25 gives "25 Fps".
		/// </summary>
		public override String text
		{         
            get
            {
                if (!everSet)
                    return this.name;

                return Convert.ToString(theCustomFps) + " Fps";
            }
		}
	};

	class TimeModeMBT : TimeMode
	{
		public TimeModeMBT(String str, CSamplesTime.csamples_out_type o)
			: base(str, o)
		{
		}

		public override unsafe void SetFromString(ITimePos pos, String str)
		{
			nTrackExeManaged.TimePos nTPos = (nTrackExeManaged.TimePos)pos;
			// The old unit is freed only when a parsed one replaces it; text that gives no MBT
			// leaves the position as it was.
			MBT *mbt = Module1.MBTFromString(str);

			if (mbt != null)
			{
				Module1.delete(nTPos.GetTimeUnit());
				TimeUnit *newTimeUnit = Module1.ConstructTimeUnit((TimeUnit*)Module1.@new((uint)sizeof(TimeUnit)), mbt);
				nTPos.SetTimeUnit(newTimeUnit);

				// The parsed MBT is temporary and is released once it has been converted.
				Module1.delete(mbt);
			}
		}
	}
}
