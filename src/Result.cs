/*
 * Carries either a value or an error string. HandleError passes the error on as a Result of
 * another type through the callback and returns true when there is one.
 */
using System;
using System.Security.Policy;

public class Result<T>
{
	public T value;
	public string error;
	public Result(T value, string error = null)
	{
		this.value = value;
		this.error = error;
	}

    private Result(string error)
	{
		this.error = error;
	}

    public bool HasError
    {
        get
        {
            // When T is a value type, value == null is false, so only the error string decides.
            return !string.IsNullOrEmpty(this.error) || this.value == null;
        }
    }

	public static Result<T> RaiseError(string error)
	{
        return new Result<T>(error);
	}

	public bool HandleError<T0>(Action<Result<T0>> callback)
	{
		if (this.HasError)
		{
			callback.CallCallback(Result<T0>.RaiseError(error));
			return true;
		}
		return false;
	}
}
