/*
 * Defines the call-off lifecycle statuses and a table of which status may follow which. The static
 * constructor fills one row per status before any extension method can run, and the checks below
 * only search those rows.
 */
namespace Application.Constants;

public enum CalloffStatus{
    DRAFT,
    PUBLISHED,
    IN_PROGRESS,
    SUBMITTED,
    WON,
    LOST,
}

public static class CalloffStatusExtension
{
    private static readonly CalloffStatus[] ALLOWED_INITIAL = [CalloffStatus.DRAFT, CalloffStatus.PUBLISHED];

    /// <summary>
    /// Sized from the enum's member count and indexed by (int)status, so it relies on members
    /// keeping their default values 0 to 5. A new member with no row leaves null here.
    /// </summary>
    private static readonly CalloffStatus[][] ALLOWED_TRANSITIONS = new CalloffStatus[Enum.GetValues(typeof(CalloffStatus)).Length][];
    static CalloffStatusExtension()
    {
        ALLOWED_TRANSITIONS[(int)CalloffStatus.DRAFT] = [
            CalloffStatus.DRAFT,
            CalloffStatus.PUBLISHED
        ];
        
        ALLOWED_TRANSITIONS[(int)CalloffStatus.PUBLISHED] = [
            CalloffStatus.PUBLISHED, // for backwards compatibility
            CalloffStatus.IN_PROGRESS,
            CalloffStatus.SUBMITTED,
            CalloffStatus.DRAFT // this is needed in order to complete calloff from publish -> draft
        ];

        ALLOWED_TRANSITIONS[(int)CalloffStatus.IN_PROGRESS] = [
            CalloffStatus.IN_PROGRESS, // for backwards compatibility
            CalloffStatus.SUBMITTED,
            CalloffStatus.PUBLISHED
        ];

        ALLOWED_TRANSITIONS[(int)CalloffStatus.SUBMITTED] = [
            CalloffStatus.SUBMITTED, // for backwards compatibility
            CalloffStatus.WON,
            CalloffStatus.LOST
        ];

        ALLOWED_TRANSITIONS[(int)CalloffStatus.WON] = [
            CalloffStatus.WON, // for backwards compatibility
            CalloffStatus.LOST
        ];

        ALLOWED_TRANSITIONS[(int)CalloffStatus.LOST] = [
            CalloffStatus.LOST, // for backwards compatibility
            CalloffStatus.WON
        ];
    }
    public static bool AllowedInitial( this CalloffStatus initialStatus)
    {
        return Array.Exists(
            ALLOWED_INITIAL, allowedStatus => initialStatus == allowedStatus );
    }
   
    public static bool AllowedTransitionTo(this CalloffStatus current, CalloffStatus next)
    {
         // A status with no row falls back to an empty array, so every transition from it is
         // refused. Example: SUBMITTED to WON is true, but WON to SUBMITTED is false.
         return Array.Exists(
             ALLOWED_TRANSITIONS[(int)current] ?? [], allowedStatus => next == allowedStatus);
    }

    public static bool IsSubmitted(this CalloffStatus status)
    {
        // True for SUBMITTED and also for WON and LOST, since both closed states come after
        // submission.
        return status == CalloffStatus.SUBMITTED || status.IsClosed();
    }
    
    public static bool IsClosed(this CalloffStatus status)
    {
        return status is CalloffStatus.WON or CalloffStatus.LOST;
    }
}
