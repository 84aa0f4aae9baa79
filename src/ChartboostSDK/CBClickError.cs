/*
 * Lists click failure kinds: invalid or unrecognized URI, age gate, internal error.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
