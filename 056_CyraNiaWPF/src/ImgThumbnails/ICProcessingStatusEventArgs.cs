/*
 * Carries progress information: a status, a maximum and a current value. It works in one of two
 * modes. Built with a parent object, each property reads and writes the parent's public property
 * of the same name through reflection, so the args act as a live view of that object. Built with
 * the three values, the data is kept in local fields. In parent mode the parent's runtime type
 * must expose ProcessingStatusType, ProcessingMaxValue and ProcessingValue with matching types.
 * Otherwise GetProperty returns null and the access throws, or the cast fails.
 */
using System;

namespace CyraNia.WPF.ImgThumbnails
{
    /// <summary>
    /// Processes information args.
    /// </summary>
    public class ICProcessingStatusEventArgs : EventArgs
    {
        /// <summary>
        /// When non-null, it overrides all the local fields below, which then stay unused.
        /// </summary>
        private object owner;
        private ProcessingStatusType statusType;

        private int iMaxValue;

        public ICProcessingStatusEventArgs(object parent)
        {
            owner = parent;
        }

        /// <summary>
        /// Assigned only from int values, so the cast back in ProcessingValue loses nothing.
        /// </summary>
        private long ItemValue;

        /// <summary>
        /// Processing status type.
        /// </summary>
        public ProcessingStatusType StatusType
        {
            get 
            {
                if (owner != null)
                {
                    // Looks up the property on the parent's runtime type at each access. Nothing
                    // is cached, so every read reflects the parent's current value.
                    return (ProcessingStatusType)owner.GetType().
                        GetProperty("ProcessingStatusType").GetValue(owner, null);
                }

                return this.statusType;
            }
            set
            {
                if (owner != null)
                {
                    // In parent mode the local field is never written, so switching modes later
                    // would not see this value.
                    owner.GetType().GetProperty("ProcessingStatusType").SetValue(owner, value, null);
                }
                else
                {
                    this.statusType = value;
                }
            }
        }

        /// <summary>
        /// Maximum value of the process.
        /// </summary>
        public int ProcessingMaxValue
        {
            get 
            {
                if (owner != null)
                {
                    return (int)owner.GetType().
                        GetProperty("ProcessingMaxValue").GetValue(owner, null);
                }

                return this.iMaxValue;
            }
            set
            {
                if (owner != null)
                {
                    owner.GetType().GetProperty("ProcessingMaxValue").SetValue(owner, value, null);
                }
                else
                {
                    this.iMaxValue = value;
                }
            }
        }



        /// <summary>
        /// The processing value.
        /// </summary>
        public int ProcessingValue
        {
            get 
            {
                if (owner != null)
                {
                    return (int)owner.GetType().
                        GetProperty("ProcessingValue").GetValue(owner, null);
                }

                return (int)ItemValue;
            }
            set
            {
                if (owner != null)
                {
                    owner.GetType().GetProperty("ProcessingValue").SetValue(owner, value, null);
                }
                else
                {
                    ItemValue = value;
                }
            }
        }


        #region "Public Constructors"

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="statusType">Incoming processing status type value.</param>
        /// <param name="processingMaxValue">Incoming processing max value.</param>
        /// <param name="processingValue">Incoming processing value.</param>
        public ICProcessingStatusEventArgs(
            ProcessingStatusType statusType, int processingMaxValue, int processingValue)
        {
            // No owner is set here, so every property reads and writes these fields directly.
            this.statusType = statusType;
            this.iMaxValue = processingMaxValue;
            this.ItemValue = processingValue;
        }
        #endregion

        #region Processing status type enum.

        #region "Enum Declarations"

        /// <summary>
        /// Processing status type.
        /// </summary>
        public enum ProcessingStatusType
        {
            /// <summary>
            /// Process isn't invoked.
            /// </summary>
            None,

            /// <summary>
            /// Process is started.
            /// </summary>
            Start,

            /// <summary>
            /// Process is on going.
            /// </summary>
            OnProgress,

            /// <summary>
            /// Process end.
            /// </summary>
            End,
        }

        #endregion

        #endregion



    }
}
