/*
 * Stand-in for the platform SDK's native side (sign-in and billing): the "windowsProject" library
 * that NtUniSdk.Unity3d.SdkU3d imports under UNITY_STANDALONE_WIN. It is not the real SDK: no
 * account server, no store, no window. It keeps a property store, signs in one local account,
 * answers orders as unpaid unless a test's own call says otherwise, and hands every SDK answer to
 * the C# side through the SDKCallback on the next RunLoop, never from inside the call that asked.
 * Plain strings are UTF-8 char*; the log callback takes UTF-16 (LPWStr). Built by
 * UniSdkNative.targets into libwindowsProject.so.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <uchar.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*CSCallback)(const char16_t *msg);
typedef void (*SDKCallback)(int code, const char *callbackType, const char *data);

/* Order status numbers carried in "orderStatus" of the OnOrderCheck payload. */
enum { OS_NONE = 0, OS_SDK_CHECKING = 1, OS_SDK_CHECK_OK = 2, OS_GS_CHECKING = 3,
       OS_GS_CHECK_OK = 4, OS_SDK_CHECK_ERROR = 5 };

typedef struct Prop { char *key, *val; struct Prop *next; } Prop;
typedef struct Msg { int code; char *type, *data; struct Msg *next; } Msg;

static Prop *props;
static Msg *queueHead, *queueTail, *delivering;
static CSCallback logCallback;
static SDKCallback sdkCallback;
static int inited, loggedIn, gameLoggedIn, protocolAccepted, nextPayResult = -1, inRunLoop;
static long serial;
static char *cmdLine, *madeUdid;
/* One slot per returning function: a returned string stays valid until that function's next call. */
enum { R_PROPSTR, R_APPCHANNEL, R_CHANNEL, R_UDID, R_SDKVERSION, R_PAYCHANNEL, R_PLATFORM, R_COUNT };
static char *returned[R_COUNT];

static char *copyStr(const char *s) { return strdup(s ? s : ""); }

static Prop *findProp(const char *key)
{
	for (Prop *p = props; p && key; p = p->next)
		if (strcmp(p->key, key) == 0) return p;
	return NULL;
}

static void setProp(const char *key, const char *val)
{
	if (!key) return;
	Prop *p = findProp(key);
	if (!p) { p = calloc(1, sizeof *p); p->key = copyStr(key); p->next = props; props = p; }
	else free(p->val);
	p->val = copyStr(val);
}

static void removeProp(const char *key)
{
	for (Prop **pp = &props; *pp; pp = &(*pp)->next)
		if (strcmp((*pp)->key, key) == 0) {
			Prop *p = *pp; *pp = p->next; free(p->key); free(p->val); free(p); return;
		}
}

static const char *propOr(const char *key, const char *def) { Prop *p = findProp(key); return p ? p->val : def; }

static const char *keep(int slot, const char *s) { free(returned[slot]); return returned[slot] = copyStr(s); }

static void logMsg(const char *s)
{
	if (!logCallback) return;
	size_t n = strlen(s);
	char16_t *w = malloc((n + 1) * sizeof *w);
	for (size_t i = 0; i <= n; i++) w[i] = (unsigned char)s[i] < 0x80 ? (char16_t)s[i] : u'?';
	logCallback(w);
	free(w);
}

static void queue(int code, const char *type, const char *data)
{
	Msg *m = calloc(1, sizeof *m);
	m->code = code; m->type = copyStr(type); m->data = copyStr(data);
	if (queueTail) queueTail->next = m; else queueHead = m;
	queueTail = m;
}

static void freeMsgs(Msg *m) { while (m) { Msg *n = m->next; free(m->type); free(m->data); free(m); m = n; } }

/* Appends "key":"value" (JSON-escaped) to buf. */
static void jsonStr(char *buf, size_t size, const char *key, const char *val)
{
	size_t n = strlen(buf);
	n += snprintf(buf + n, n < size ? size - n : 0, "%s\"%s\":\"", buf[1] ? "," : "", key);
	for (const unsigned char *c = (const unsigned char *)(val ? val : ""); *c && n + 8 < size; c++) {
		if (*c == '"' || *c == '\\') { buf[n++] = '\\'; buf[n++] = *c; }
		else if (*c < 0x20) n += sprintf(buf + n, "\\u%04x", *c);
		else buf[n++] = *c;
	}
	if (n + 2 < size) { buf[n++] = '"'; buf[n] = 0; }
}

static void jsonInt(char *buf, size_t size, const char *key, long val)
{
	size_t n = strlen(buf);
	snprintf(buf + n, n < size ? size - n : 0, "%s\"%s\":%ld", buf[1] ? "," : "", key, val);
}

static void jsonEnd(char *buf, size_t size) { size_t n = strlen(buf); if (n + 1 < size) { buf[n] = '}'; buf[n + 1] = 0; } }

static const char *udid(void)
{
	Prop *p = findProp("udid");
	if (p) return p->val;
	if (!madeUdid) {
		char b[64];
		snprintf(b, sizeof b, "%08lx%08x", (unsigned long)time(NULL), (unsigned)getpid());
		madeUdid = copyStr(b);
	}
	return madeUdid;
}
static const char *channel(void) { return propOr("channel", "netease"); }
static const char *appChannel(void) { return propOr("app_channel", "netease"); }
static const char *platform(void) { return propOr("platform", "ad"); }
static const char *sdkVersion(void) { return propOr("sdk_version", "1.0.0"); }

EXPORT int ImportDll(void) { return 1; }
EXPORT void SetCallback(CSCallback cb) { logCallback = cb; }
EXPORT void SetUniSDKCallback(SDKCallback cb) { sdkCallback = cb; }
EXPORT void SetCmdLine(const char *line) { free(cmdLine); cmdLine = copyStr(line); }

EXPORT void Init(void)
{
	inited = 1;
	logMsg("stand-in SDK: init");
	queue(0, "OnFinishInit", "{}");
}

EXPORT void RunLoop(float deltaTime)
{
	(void)deltaTime;
	if (inRunLoop || !sdkCallback) return;
	inRunLoop = 1;
	/* Only what was queued before this call is delivered; answers queued by the handlers wait. */
	delivering = queueHead; queueHead = queueTail = NULL;
	while (delivering) {
		Msg *m = delivering; delivering = m->next; m->next = NULL;
		sdkCallback(m->code, m->type, m->data);
		freeMsgs(m);
	}
	inRunLoop = 0;
}

EXPORT void Login(void)
{
	char b[2048] = "{";
	if (!inited) { logMsg("stand-in SDK: login before init"); jsonStr(b, sizeof b, "error", "SDK_NOT_INIT"); jsonEnd(b, sizeof b); queue(6, "OnLoginDone", b); return; }
	if (!loggedIn) {
		char uid[96], session[96], ts[32];
		if (!findProp("UID") || !*propOr("UID", "")) { snprintf(uid, sizeof uid, "pc_%s", udid()); setProp("UID", uid); }
		snprintf(session, sizeof session, "%lx%04lx", (unsigned long)time(NULL), ++serial);
		setProp("SESSION", session);
		snprintf(ts, sizeof ts, "%ld", (long)time(NULL));
		jsonStr(b, sizeof b, "uid", propOr("UID", "")); jsonStr(b, sizeof b, "login_channel", channel());
		jsonStr(b, sizeof b, "app_channel", appChannel()); jsonStr(b, sizeof b, "platform", platform());
		jsonStr(b, sizeof b, "udid", udid()); jsonStr(b, sizeof b, "deviceid", udid());
		jsonStr(b, sizeof b, "sdk_version", sdkVersion()); jsonStr(b, sizeof b, "sessionid", session);
		jsonStr(b, sizeof b, "timestamp", ts); jsonEnd(b, sizeof b);
		setProp("SAUTH_JSON", b);
		loggedIn = 1;
	}
	logMsg("stand-in SDK: login");
	queue(0, "OnLoginDone", propOr("SAUTH_JSON", "{}"));
}

EXPORT int HasLogin(void) { return loggedIn; }
EXPORT int HasFeature(const char *feature) { Prop *p = findProp(feature); return p && atoi(p->val) != 0; }
EXPORT void NtOpenManager(void) { logMsg("stand-in SDK: account manager has nothing to show"); }

EXPORT void Logout(void)
{
	char b[256] = "{";
	jsonStr(b, sizeof b, "uid", loggedIn ? propOr("UID", "") : "");
	jsonEnd(b, sizeof b);
	loggedIn = gameLoggedIn = 0;
	removeProp("SESSION"); removeProp("SAUTH_JSON");
	logMsg("stand-in SDK: logout");
	queue(0, "onLogoutDone", b);
}

EXPORT const char *GetPropStr(const char *prop, const char *def) { return keep(R_PROPSTR, propOr(prop, def)); }
EXPORT void SetPropStr(const char *prop, const char *val) { setProp(prop, val); }

EXPORT int GetPropInt(const char *prop, int def)
{
	Prop *p = findProp(prop);
	char *end;
	if (!p) return def;
	long v = strtol(p->val, &end, 10);
	return (end == p->val || *end) ? def : (int)v;
}

EXPORT void SetPropInt(const char *prop, int val) { char b[16]; snprintf(b, sizeof b, "%d", val); setProp(prop, b); }

EXPORT const char *GetAppChannel(void) { return keep(R_APPCHANNEL, appChannel()); }
EXPORT const char *GetChannel(void) { return keep(R_CHANNEL, channel()); }
EXPORT const char *GetUdid(void) { return keep(R_UDID, udid()); }
EXPORT const char *GetSDKVersion(const char *ch) { (void)ch; return keep(R_SDKVERSION, sdkVersion()); }
EXPORT const char *GetPayChannelByPid(const char *pid) { (void)pid; return keep(R_PAYCHANNEL, propOr("pay_channel", channel())); }
EXPORT const char *GetPlatform(void) { return keep(R_PLATFORM, platform()); }

EXPORT void NtCheckOrder(const char *pid)
{
	char b[1024] = "{", id[64];
	int paid = nextPayResult > 0 && loggedIn;
	nextPayResult = -1;
	++serial;
	jsonStr(b, sizeof b, "productId", pid);
	jsonInt(b, sizeof b, "productCount", 1);
	snprintf(id, sizeof id, "O%ld%04ld", (long)time(NULL), serial); jsonStr(b, sizeof b, "orderId", id);
	snprintf(id, sizeof id, "S%ld%04ld", (long)time(NULL), serial); jsonStr(b, sizeof b, "sdkOrderId", id);
	jsonInt(b, sizeof b, "orderStatus", paid ? OS_SDK_CHECK_OK : OS_SDK_CHECK_ERROR);
	jsonStr(b, sizeof b, "serverID", propOr("USERINFO_HOSTID", ""));
	if (!paid) jsonStr(b, sizeof b, "errReason", loggedIn ? "unpaid" : "not logged in");
	jsonEnd(b, sizeof b);
	logMsg(paid ? "stand-in SDK: order paid" : "stand-in SDK: order unpaid");
	queue(paid ? 0 : 1, "OnOrderCheck", b);
}

EXPORT int DRPFWin(const char *json)
{
	if (!json || !*json) return -1;
	setProp("DRPF_LAST", json);
	return 0;
}

EXPORT void NtGameLoginSuccess(void) { gameLoggedIn = loggedIn; }

/* The agreement view: 0 confirm, 1 accept, 2 reject, 3 no need to show (accepted before). An int
   prop "protocol_result" set by a run or test is the user's answer. */
EXPORT void NtShowCompactView(int isRead)
{
	int code = GetPropInt("protocol_result", isRead ? 0 : (protocolAccepted ? 3 : 1));
	if (code != 2) protocolAccepted = 1;
	queue(code, "OnProtocolFinish", "{}");
}

/* Stand-in only: the next NtCheckOrder answers paid (non-zero) or unpaid (0). One shot. */
EXPORT void StandIn_SetNextPayResult(int paid) { nextPayResult = paid ? 1 : 0; }

/* Stand-in only: queues an answer made on the C# side of the stand-in (stubs/NtUniSdk/SdkApi.cs: the
   QR code maker and scanner), delivered on the next RunLoop like every other answer. */
EXPORT void StandIn_Answer(int code, const char *type, const char *data) { queue(code, type, data); }

/* Stand-in only: forgets all state (props, queued answers, sign-in, agreement, pending pay result,
   made udid). The two registered callbacks stay: the C# side registers them once per process. */
EXPORT void StandIn_Reset(void)
{
	while (props) { Prop *p = props; props = p->next; free(p->key); free(p->val); free(p); }
	freeMsgs(queueHead); queueHead = queueTail = NULL;
	freeMsgs(delivering); delivering = NULL;
	for (int i = 0; i < R_COUNT; i++) { free(returned[i]); returned[i] = NULL; }
	free(cmdLine); free(madeUdid); cmdLine = madeUdid = NULL;
	inited = loggedIn = gameLoggedIn = protocolAccepted = 0;
	nextPayResult = -1; serial = 0;
}
