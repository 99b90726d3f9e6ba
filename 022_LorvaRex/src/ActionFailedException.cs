/*
 * Exception that carries its own message plus two separate exceptions, one for the read side and
 * one for the write side, each returned by its own getter.
 */
using System;

[Serializable]
internal sealed class ActionFailedException : Exception
{
	private readonly string _message;
	private readonly Exception _exceptionRead;
	private readonly Exception _exceptionWrite;

	public ActionFailedException(string message, Exception exceptionRead, Exception exceptionWrite)
	{
		_message = message;
		_exceptionRead = exceptionRead;
		_exceptionWrite = exceptionWrite;
	}

	public string GetMessage()
	{
		return _message;
	}

	public Exception GetInnerException()
	{
		return _exceptionRead;
	}

	public Exception GetSecondaryException()
	{
		return _exceptionWrite;
	}
}
