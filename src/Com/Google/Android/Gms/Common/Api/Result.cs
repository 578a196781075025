namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Defines the interface that is the result of starting execution of a method that uses the Task based
	/// programming model.
	///
	/// For data methods, check whether the result is ok by checking the return value of
	/// <see cref="Status"/> to see whether the call succeeded.
	///
	/// For action methods, check the return value of <see cref="Status"/>. OK means that the call succeeded,
	/// while all other values indicate an error. You can determine whether the call could be retried, or how to show
	/// an error to a user, based on the values returned.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Gets the status associated with this task.
		/// </summary>
		Status getStatus();
	}
}
