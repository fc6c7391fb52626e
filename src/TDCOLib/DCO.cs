namespace TDCOLib {
}
