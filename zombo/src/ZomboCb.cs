/*
 * Receives each message from a device, structured or raw bytes.
 */
using com.prideren.omne.om;

namespace zombo {
  public interface
  ZomboCb {

    void call(string sDv, OMNM oNm);
    void call(string sDv, byte[] ayArr);
  }
}
