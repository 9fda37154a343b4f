/* The clip server's launcher, a native program named XClyps. Under Mono a managed program's
   process carries the runtime's name (mono-sgen), while the XClyps output plugin looks for a
   process named XClyps; this launcher is that process. It runs `mono XClyps.exe` (from its own
   folder, with its arguments) as its child, passes SIGINT/SIGTERM on as SIGINT (the server then
   stops cleanly), ends the server if the launcher itself is killed, and exits with its code. */
#include <limits.h>
#include <signal.h>
#include <stdio.h>
#include <string.h>
#include <sys/prctl.h>
#include <sys/wait.h>
#include <unistd.h>

static pid_t child;

static void forward(int sig)
{
	(void)sig;
	if (child > 0)
		kill(child, SIGINT);
}

int main(int argc, char **argv)
{
	char exe[PATH_MAX], *args[argc + 3];
	ssize_t n = readlink("/proc/self/exe", exe, sizeof exe - 16);
	if (n < 0)
		return 1;
	exe[n] = 0;
	strcpy(strrchr(exe, '/') + 1, "XClyps.exe");
	args[0] = "mono";
	args[1] = exe;
	for (int i = 1; i < argc; i++)
		args[i + 1] = argv[i];
	args[argc + 1] = NULL;
	child = fork();
	if (child == 0) {
		signal(SIGINT, SIG_DFL);
		prctl(PR_SET_PDEATHSIG, SIGINT);
		execvp("mono", args);
		perror("mono");
		_exit(127);
	}
	signal(SIGINT, forward);
	signal(SIGTERM, forward);
	int status = 0;
	while (waitpid(child, &status, 0) < 0)
		;
	return WIFEXITED(status) ? WEXITSTATUS(status) : 1;
}
