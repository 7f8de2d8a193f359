/*
 * Stand-in for the native recognition engine libGardeTixEngine, which is not rebuilt here.
 * The engine is a licensed host: its certificate is a licence, and this stand-in refuses every
 * certificate. voCreateEngine creates no engine and voGetError reports the invalid-certificate
 * code (VO_INVALID_CERTIFICATE of VO_ENGINE_ERR), which the bindings throw as
 * InvalidCertificateException. Nothing else is exported: no engine is ever created, so no other
 * function is reached.
 */
#include <stddef.h>
#include <stdint.h>

#if defined(_WIN32)
#define VO_EXPORT __declspec(dllexport)
#else
#define VO_EXPORT __attribute__((visibility("default")))
#endif

/* VO_ENGINE_ERR: category 1 (invalid argument), group 2, index 1. */
#define VO_INVALID_CERTIFICATE ((0x1 << 24) | (0x02 << 16) | 0x01)

typedef struct voCertificate
{
  const signed char* bytes;
  uint32_t length;
} voCertificate;

static int32_t lastError = 0;

VO_EXPORT void* voCreateEngine(uint32_t version, const voCertificate* certificate, void* options)
{
  (void)version;
  (void)certificate;
  (void)options;
  lastError = VO_INVALID_CERTIFICATE;
  return NULL;
}

VO_EXPORT int32_t voGetError(void* engine)
{
  (void)engine;
  return lastError;
}
