/*
 * Carries progress information for event handlers: a phase from ProcessingStatusType plus a
 * maximum and a current count. An instance either keeps these values in its own fields or, when
 * built with a parent object, forwards every property read and write by reflection to same-named
 * properties on that parent, so handlers see and change the parent's live state. With a parent
 * set, the three local fields are never touched.
 */
using System;


namespace CyraNia.Shared.Common
{
  public class ICProcessingStatusEventArgs : EventArgs
  {
    /// <summary>
    /// Non-null only after the one-argument constructor; it selects the reflection path in every
    /// accessor below.
    /// </summary>
    private object m_ParentObject;
    private ProcessingStatusType m_StatusType;
    private int m_ProcessingMaxValue;
    private int m_ProcessingValue;

    /// <summary>
    /// Leaves the local values at None and 0. The parent must expose properties named StatusType,
    /// ProcessingMaxValue and ProcessingValue with compatible types, or the first access throws.
    /// </summary>
    public ICProcessingStatusEventArgs(object parent)
    {
      m_ParentObject = parent;
    }

    public ICProcessingStatusEventArgs(ProcessingStatusType statusType, int processingMaxValue, int processingValue)
    {
      m_StatusType = statusType;
      m_ProcessingMaxValue = processingMaxValue;
      m_ProcessingValue = processingValue;
    }

    /// <summary>
    /// None (0) is the default value of the backing field.
    /// </summary>
    public enum ProcessingStatusType
    {
      None = 0,
      Start = 1,
      OnProgress = 2,
      End = 3
    }

    public ProcessingStatusType StatusType
    {
      get
      {
        if (m_ParentObject != null)
          return (ProcessingStatusType)m_ParentObject.GetType().InvokeMember("StatusType", System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else return m_StatusType;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("StatusType", System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else m_StatusType = value;
      }
    }

    public int ProcessingMaxValue
    {
      get
      {
        if (m_ParentObject != null)
          return (int)m_ParentObject.GetType().InvokeMember("ProcessingMaxValue", System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else return m_ProcessingMaxValue;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ProcessingMaxValue", System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else m_ProcessingMaxValue = value;
      }
    }

    public int ProcessingValue
    {
      get
      {
        if (m_ParentObject != null)
          return (int)m_ParentObject.GetType().InvokeMember("ProcessingValue", System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else return m_ProcessingValue;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ProcessingValue", System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else m_ProcessingValue = value;
      }
    }

  }

}
