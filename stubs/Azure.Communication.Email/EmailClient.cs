// Stand-in for the Azure.Communication.Email package, which is not served here. It holds only the
// members EmailService calls. Instead of the Azure service it delivers each message as a text file
// into the folder named by the connection string's endpoint ("endpoint=<folder or file:// URI>;...").
using Azure;

namespace Azure.Communication.Email;

/// <summary>
/// Writes each message as a text file into the endpoint folder and returns Succeeded at once,
/// whereas the Azure EmailClient sends it through the service; the wait argument is ignored here.
/// </summary>
public class EmailClient
{
    private readonly string _outbox;

    public EmailClient(string connectionString)
    {
        var endpoint = (connectionString ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Select(part => part.Split('=', 2))
            .FirstOrDefault(pair => pair.Length == 2 && pair[0].Trim().Equals("endpoint", StringComparison.OrdinalIgnoreCase))?[1].Trim();
        if (string.IsNullOrEmpty(endpoint))
        {
            throw new ArgumentException("The connection string names no endpoint.", nameof(connectionString));
        }
        _outbox = Uri.TryCreate(endpoint, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : endpoint;
    }

    public EmailSendOperation Send(WaitUntil wait, EmailMessage message)
    {
        var id = Guid.NewGuid().ToString();
        try
        {
            Directory.CreateDirectory(_outbox);
            File.WriteAllText(Path.Combine(_outbox, id + ".eml"),
                $"From: {message.SenderAddress}\nTo: {message.RecipientAddress}\nSubject: {message.Content.Subject}\n\n" +
                $"{message.Content.PlainText}\n\n{message.Content.Html}\n");
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new RequestFailedException(0, $"Could not deliver to {_outbox}: {e.Message}", "DeliveryFailed", e);
        }
        return new EmailSendOperation(id, new EmailSendResult(EmailSendStatus.Succeeded));
    }
}

public class EmailContent(string subject)
{
    public string Subject { get; } = subject;
    public string? PlainText { get; set; }
    public string? Html { get; set; }
}

public class EmailMessage(string senderAddress, string recipientAddress, EmailContent content)
{
    public string SenderAddress { get; } = senderAddress;
    public string RecipientAddress { get; } = recipientAddress;
    public EmailContent Content { get; } = content;
}

public class EmailSendOperation(string id, EmailSendResult value)
{
    public string Id { get; } = id;
    public EmailSendResult Value { get; } = value;
}

public record EmailSendResult(EmailSendStatus Status);

public enum EmailSendStatus
{
    Succeeded
}
