/*
 * Exception thrown when the WMI query for machine identification fails.
 */
using System;

namespace ValleVex.Licensing.ApplicationLicenses
{
  public class CannotReadFromWmiException : Exception
  {
    public CannotReadFromWmiException(string errorMessage)
      : base(errorMessage) {}
  }
}
