/*
 * Exception carrying a message and an inner exception; it adds no members of its own.
 */
namespace Application.Exceptions;

public class DBVersionException(string message, Exception exception) : Exception(message, exception);
