/* 替身：CSP 厂商的 RegCert.dll。RegCert（把锁内证书登记到系统证书库）在这里无事可做，成功返回。 */
int RegCert(void)
{
    return 1;
}
