/*
 * Callback contract that receives a Response object through handleResponse.
 */
namespace com.sun.mail.iap {

    public interface ResponseHandler {
        void handleResponse(com.sun.mail.iap.Response r);
    }
}
