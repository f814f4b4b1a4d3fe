namespace Com.Google.Android.Gms.Common.Api {
  // Generated from: com.google.android.gms.common.api.Result
  public interface Result {
    /// <summary>
    /// Every result carries a status, so callers can check the outcome before reading its data.
    /// </summary>
    global::Com.Google.Android.Gms.Common.Api.Status getStatus();
  } // Result
}  // namespace Com.Google.Android.Gms.Common.Api

namespace Com.Google.Android.Gms.Common.Api {
  // Generated from: com.google.android.gms.common.api.ResultCallback
  public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result {
    /// <summary>
    /// Receives the completed result; R is limited to Result types.
    /// </summary>
    void onResult(R arg_Result_1);
  } // ResultCallback
}  // namespace Com.Google.Android.Gms.Common.Api
