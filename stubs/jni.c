/* Stand-in for the native "jni" library that src/JavaVM.cs binds: each entry point hands on to
   the JNI invocation interface of the JDK's Java VM and returns the status that the VM gives. */
#include <jni.h>

static JavaVM *vm;

/* Takes the process's VM, or creates one; once it is destroyed, creating fails with JNI_ERR. */
static int take(void)
{
	jsize count;
	JNIEnv *env;
	JavaVMInitArgs args = { JNI_VERSION_10, 0, NULL, JNI_FALSE };
	int status = JNI_GetCreatedJavaVMs(&vm, 1, &count);
	if (status != JNI_OK || count > 0)
		return status;
	status = JNI_CreateJavaVM(&vm, (void **)&env, &args);
	/* Creating attaches this thread; it is left detached, as with a VM that is taken. */
	return status != JNI_OK ? status : (*vm)->DetachCurrentThread(vm);
}

int DestroyJavaVM(void)
{
	int status = take();
	return status != JNI_OK ? status : (*vm)->DestroyJavaVM(vm);
}

int AttachCurrentThread(void)
{
	JNIEnv *env;
	int status = take();
	return status != JNI_OK ? status : (*vm)->AttachCurrentThread(vm, (void **)&env, NULL);
}

int DetachCurrentThread(void)
{
	int status = take();
	return status != JNI_OK ? status : (*vm)->DetachCurrentThread(vm);
}

int GetEnv(int version)
{
	void *env;
	int status = take();
	return status != JNI_OK ? status : (*vm)->GetEnv(vm, &env, version);
}

int AttachCurrentThreadAsDaemon(void)
{
	JNIEnv *env;
	int status = take();
	return status != JNI_OK ? status : (*vm)->AttachCurrentThreadAsDaemon(vm, (void **)&env, NULL);
}
